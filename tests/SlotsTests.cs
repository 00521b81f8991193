/*
 * Tests the standalone slot games (VQR New, Olympia, Dancing, VQR, Ocean) and the multi-slot panel
 * against the fake server reached through Portal. Each scene is built by hand on a root kept
 * inactive until its parts are added and wired. Fill gives each empty public or [SerializeField]
 * UI field a child object carrying the component it needs, and At creates named child paths on
 * demand. Tests queue reels in NextReels, press buttons and advance frames with Host.RunUntil.
 * They then check the server's call strings (SlotCalls), recorded spins (SlotSpins), balances and
 * on-screen texts.
 */
using System;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using VQRNew = Normelor.Slot.VuongQuocNormelorNew;
using Olympia = Normelor.Slot.Olympia;
using Dancing = Normelor.Slot.Dancing;
using Ocean = Normelor.Slot.Ocean;
using Vqr = Normelor.Slot.VuongQuocNormelor;

namespace Tests
{
    public class SlotsTests
    {
        // Reels (15 items, row by row) with a known outcome on the middle line (line 1).
        static readonly int[] Lose = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3 };
        static readonly int[] ThreeFours = { 1, 2, 3, 1, 2, 4, 4, 4, 1, 2, 3, 1, 2, 3, 1 };
        /// <summary>
        /// Five 7s fill the middle row, indices 5 to 9.
        /// </summary>
        static readonly int[] Jackpot = { 1, 2, 3, 1, 2, 7, 7, 7, 7, 7, 3, 1, 2, 3, 1 };
        /// <summary>
        /// The 6s sit at indices 0, 6 and 12: one in each of the first three columns, each on a
        /// different row.
        /// </summary>
        static readonly int[] FreeSpins = { 6, 2, 3, 1, 2, 1, 6, 3, 1, 2, 3, 1, 6, 4, 1 };
        /// <summary>
        /// The same layout as FreeSpins with 5s instead of 6s.
        /// </summary>
        static readonly int[] Bonus = { 5, 2, 3, 1, 2, 1, 5, 3, 1, 2, 3, 1, 5, 4, 1 };

        /// <summary>Gives each empty scene field of a UI kind (objects, texts, buttons, images, sounds...) a child object, as the scene would.</summary>
        static T Fill<T>(T component) where T : Component
        {
            // Non-public fields are included so private [SerializeField] fields are filled too.
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var field in component.GetType().GetFields(flags))
            {
                if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
                // Fields that already hold an object are skipped, so references wired before Fill
                // are kept.
                if (field.GetValue(component) as UnityEngine.Object != null) continue;
                var t = field.FieldType;
                // The child is named after the field, so other code can find it by that name under
                // the component.
                var child = new GameObject(field.Name);
                child.transform.SetParent(component.transform);
                if (t == typeof(GameObject)) field.SetValue(component, child);
                else if (t == typeof(Text) || t == typeof(Button) || t == typeof(Image) || t == typeof(AudioSource) || t == typeof(ButtonMultiEvent)) field.SetValue(component, child.AddComponent(t));
                else if (t == typeof(TextNumberHelper)) { child.AddComponent<Text>(); field.SetValue(component, child.AddComponent<TextNumberHelper>()); }
                else if (t == typeof(VQRNew.TextValueUpDown))
                {
                    child.AddComponent<Text>();
                    var upDown = child.AddComponent<VQRNew.TextValueUpDown>();
                    // The up/down selector gets three values to step through.
                    upDown.values = new[] { "100", "1.000", "10.000" };
                    field.SetValue(component, upDown);
                }
                else UnityEngine.Object.Destroy(child);
            }
            return component;
        }

        static T Add<T>(GameObject root, string name) where T : Component
        {
            // Creates or reuses the named child holding T, then fills its UI fields.
            return Fill(FirstScene.Child<T>(root, name));
        }

        static GameObject At(GameObject root, string path)
        {
            var t = root.transform;
            foreach (var part in path.Split('/'))
            {
                // Existing children are reused and missing ones are created, so calling At twice
                // with one path returns the same object. For example, "Collums/PanelCollum1"
                // creates two levels.
                t = t.Find(part) ?? FirstScene.Panel(part, t.gameObject, true).transform;
            }
            return t.gameObject;
        }

        static Sprite[] Sprites(int n)
        {
            // Sprites are named s0 onward and sized 10 × 10, enough for images to accept them.
            return Enumerable.Range(0, n).Select(i => new Sprite { name = "s" + i, rect = new Rect(0, 0, 10, 10) }).ToArray();
        }

        /// <summary>The VQR New scene: manager, hub, screen, reels, lines, rooms and panels.</summary>
        class VqrNewScene
        {
            public VQRNew.VQRNewManager Slot;
            public VQRNew.ViewContainer Container;
            public VQRNew.SelectRoomManager Rooms;
            public VQRNew.TopHeaderManager Header;
            public VQRNew.FreeSpinManager FreeSpin;

            public VqrNewScene()
            {
                // IsPlayReal is static, so it is set before building to start every VQR New scene
                // in real play.
                VQRNew.MenuManager.IsPlayReal = true;
                var root = new GameObject("VQRNewCanvas");
                // The root stays inactive while parts are added, so all fields are set before the
                // root is activated.
                root.SetActive(false);
                Container = Add<VQRNew.ViewContainer>(root, "Container");
                Slot = root.AddComponent<VQRNew.VQRNewManager>();
                Slot.Hub = root.AddComponent<VQRNew.VQRNewHub>();
                Slot.View = root.AddComponent<VQRNew.ViewManager>();
                // A short delay between spins keeps the auto-spin and free-spin tests quick.
                Slot.View.NextSpinDelay = 0.1f;
                Slot.Container = Slot.View.Container = Container;
                Add<VQRNew.SoundManager>(root, "Sound");
                Header = Add<VQRNew.TopHeaderManager>(root, "Header");
                Add<VQRNew.EffectManager>(root, "Effect");
                FreeSpin = Add<VQRNew.FreeSpinManager>(root, "FreeSpin");
                Add<VQRNew.NormalGameManager>(root, "Normal");

                var spin = At(root, "Spin");
                for (int c = 1; c <= 5; c++)
                {
                    var column = At(spin, "Collums/PanelCollum" + c);
                    for (int r = 1; r <= 3; r++) At(column, "PrimaryObject/ImageItem" + r).AddComponent<Image>();
                    for (int r = 1; r <= 8; r++)
                    {
                        var item = At(column, "SecondaryObject/ImageItem" + r);
                        item.AddComponent<Image>();
                        item.AddComponent<VQRNew.SpinItemScript>();
                    }
                    column.AddComponent<VQRNew.SpinColumnScript>();
                }
                var reels = spin.AddComponent<VQRNew.SpinManager>();
                // Each room gets seven sprites, one per item, indexed from zero.
                reels.ListSpriteRoom1 = Sprites(7);
                reels.ListSpriteRoom2 = Sprites(7);
                reels.ListSpriteRoom3 = Sprites(7);

                var lines = At(root, "Lines");
                // Twenty line objects, each holding a child named after its number, plus fifteen
                // points that mark the reel cells.
                for (int i = 1; i <= 20; i++) At(lines, "L" + i + "/" + i);
                for (int i = 1; i <= 15; i++) At(lines, "Points/P" + i);
                var drawLine = lines.AddComponent<VQRNew.DrawLine>();
                drawLine.ImgLine = FirstScene.Child<Image>(root, "ImgLine");
                drawLine.SprLine = Sprites(3);

                var roomList = At(root, "SelectRoom");
                for (int i = 1; i <= 3; i++)
                {
                    var button = FirstScene.Child<Button>(roomList, "BtnRoom" + i);
                    // Each room button gets a glow image and a jackpot text with a number helper.
                    At(button.gameObject, "ImgGlow" + i);
                    FirstScene.Child<Text>(button.gameObject, "TxtJackpot" + i).gameObject.AddComponent<TextNumberHelper>();
                }
                Rooms = roomList.AddComponent<VQRNew.SelectRoomManager>();
                Rooms.Container = Container;
                var bonus = Add<VQRNew.BonusManager>(root, "Bonus");
                bonus.PanelContent.AddComponent<RectTransform>();
                // Thirty positions for the bonus game's items.
                bonus.ListPosition = Objects(root, "Position", 30);
                // The bonus item prefab is a button carrying a BonusItemObject with its prize
                // image and prize text.
                bonus.PrefabBtn = FirstScene.Child<Button>(root, "Grave").gameObject.AddComponent<VQRNew.BonusItemObject>();
                bonus.PrefabBtn.gameObject.AddComponent<Image>();
                bonus.PrefabBtn.ImgPrize = FirstScene.Child<Image>(bonus.PrefabBtn.gameObject, "ImgPrize");
                bonus.PrefabBtn.TxtPrizeValue = FirstScene.Child<Text>(bonus.PrefabBtn.gameObject, "TxtPrize");
                var menu = Add<VQRNew.MenuManager>(root, "Menu");
                menu.Container = Container;
                menu.PanelSelectRoom = roomList;
                root.SetActive(true);
            }

            public void JoinRoom(Portal p, int room)
            {
                // Room buttons only work once the hub is connected; two more frames let the room
                // list set up its listeners.
                Assert.True(Host.RunUntil(() => Slot.Hub.State == BestHTTP.SignalR.ConnectionStates.Connected));
                Host.Run(2);
                Rooms.transform.Find("BtnRoom" + room).GetComponent<Button>().onClick.Invoke();
                // Joining hides the room list and creates the game player.
                Assert.True(Host.RunUntil(() => !Rooms.gameObject.activeSelf && Slot.GamePlayer != null));
            }

            public void SpinAndWait(Portal p, int[] reels)
            {
                p.Server.NextReels.Enqueue(reels);
                // The spin count is taken before pressing, so the wait needs a new recorded spin
                // and a finished spin view.
                int spins = p.Server.SlotSpins.Count;
                Container.BtnSpin.onClick.Invoke();
                Assert.True(Host.RunUntil(() => p.Server.SlotSpins.Count > spins && Slot.View.IsSpinDone));
            }
        }

        static GameObject[] Objects(GameObject root, string name, int n)
        {
            // Objects are named name1 to nameN.
            return Enumerable.Range(1, n).Select(i => At(root, name + i)).ToArray();
        }

        /// <summary>The Olympia scene: manager, hub, screen, reels, menu, header, effects and statistics.</summary>
        static Olympia.OlympiaManager OlympiaScene()
        {
            Olympia.MenuManager.IsPlayReal = true;
            var root = new GameObject("OlympiaCanvas");
            root.SetActive(false);
            var container = Add<Olympia.ViewContainer>(root, "Container");
            // The free-ticket image starts hidden.
            container.ImgVefree.gameObject.SetActive(false);
            var slot = root.AddComponent<Olympia.OlympiaManager>();
            slot.Hub = root.AddComponent<Olympia.OlympiaHub>();
            slot.View = root.AddComponent<Olympia.ViewManager>();
            slot.View.NextSpinDelay = 0.1f;
            slot.Container = slot.View.Container = container;
            foreach (var type in new[] { typeof(Olympia.SoundManager), typeof(Olympia.EffectManager), typeof(Olympia.TopHeaderManager), typeof(Olympia.FreeSpinManager), typeof(Olympia.MenuManager), typeof(Olympia.SpinManager), typeof(Olympia.OLPDrawLine) })
            {
                // Each listed part gets its own child named after its type, then its UI fields are
                // filled.
                Fill(At(root, type.Name).AddComponent(type));
            }
            // Fifteen win markers, one per reel cell.
            Add<Olympia.NormalGameManager>(root, "Normal").ObjWinSlots = Objects(root, "Win", 15);
            var statistic = Add<Olympia.StatisticManager>(root, "Statistic");
            // Three statistic rows, read by the history test.
            statistic.Rows = Enumerable.Range(1, 3).Select(i => FirstScene.Child<Text>(statistic.gameObject, "Row" + i)).ToArray();
            root.SetActive(true);
            return slot;
        }

        /// <summary>The Dancing scene, as Olympia's, with the reels' animated cells and the auto-spin buttons.</summary>
        static Dancing.DancingManager DancingScene()
        {
            Dancing.MenuManager.IsPlayReal = true;
            var root = new GameObject("DancingCanvas");
            root.SetActive(false);
            var container = Add<Dancing.ViewContainer>(root, "Container");
            container.ImgVefree.gameObject.SetActive(false);
            var slot = root.AddComponent<Dancing.DancingManager>();
            slot.Hub = root.AddComponent<Dancing.DancingHub>();
            slot.View = root.AddComponent<Dancing.ViewManager>();
            slot.View.NextSpinDelay = 0.1f;
            slot.Container = slot.View.Container = container;
            foreach (var type in new[] { typeof(Dancing.SoundManager), typeof(Dancing.EffectManager), typeof(Dancing.TopHeaderManager), typeof(Dancing.FreeSpinManager), typeof(Dancing.DCDrawLine), typeof(Dancing.NormalGameManager) })
            {
                Fill(At(root, type.Name).AddComponent(type));
            }
            var menu = Add<Dancing.MenuManager>(root, "Menu");
            // Seven auto-spin buttons; the tests use the first.
            menu.ListBtnAuto = Enumerable.Range(1, 7).Select(i => FirstScene.Child<Button>(menu.gameObject, "BtnAuto" + i)).ToArray();
            var reels = Add<Dancing.SpinManager>(root, "Spin");
            // Fifteen reel cells, each with an animator.
            reels.ListItem = Objects(root, "Cell", 15).Select(o => o.AddComponent<Dancing.SlotItemAnim>()).ToList();
            reels.ListItem.ForEach(c => c.Anim = c.gameObject.AddComponent<Animator>());
            root.SetActive(true);
            return slot;
        }

        static Dancing.DancingManager DancingJoinedAtBet100()
        {
            var slot = DancingScene();
            // Dancing joins straight away once connected; no room list is pressed.
            WaitConnected(slot.Hub);
            Assert.True(Host.RunUntil(() => slot.GamePlayer != null));
            // Real play starts at the bet the selector shows, its lowest.
            Assert.Equal(100, Dancing.MenuManager.Instance.GetBetValue());
            return slot;
        }

        /// <summary>A room slot's scene (VQR, Ocean): its manager with hub, screen and container, the room list and the given parts.</summary>
        static T RoomScene<T>(Type hub, Type view, Type container, params Type[] parts) where T : Component
        {
            var root = new GameObject(typeof(T).Name);
            root.SetActive(false);
            // T, the view and the hub are all added to the root object itself.
            var slot = root.AddComponent<T>();
            var screen = root.AddComponent(view);
            var objects = Fill((Component)At(root, "Container").AddComponent(container));
            // The manager and view are wired through their public fields named Hub, View,
            // Container and NextSpinDelay, looked up by name.
            typeof(T).GetField("Hub").SetValue(slot, root.AddComponent(hub));
            typeof(T).GetField("View").SetValue(slot, screen);
            typeof(T).GetField("Container").SetValue(slot, objects);
            view.GetField("Container").SetValue(screen, objects);
            view.GetField("NextSpinDelay").SetValue(screen, 0.1f);
            foreach (var type in parts)
            {
                var part = Fill(At(root, type.Name).AddComponent(type));
                var rooms = type.GetField("BtnRooms");
                // Parts with a BtnRooms field get three room buttons named BtnRoom1 to BtnRoom3.
                if (rooms != null) rooms.SetValue(part, Enumerable.Range(1, 3).Select(i => FirstScene.Child<Button>(part.gameObject, "BtnRoom" + i)).ToArray());
            }
            root.SetActive(true);
            return slot;
        }

        static Vqr.VuongQuocNormelorManager VqrScene()
        {
            return RoomScene<Vqr.VuongQuocNormelorManager>(typeof(Vqr.VQRHub), typeof(Vqr.ViewManager), typeof(Vqr.ViewContainer), typeof(Vqr.SoundManager),
                typeof(Vqr.TopHeaderManager), typeof(Vqr.MenuManager), typeof(Vqr.NormalGameManager), typeof(Vqr.SelectRoomManager), typeof(Vqr.FreeSpinManager));
        }

        static void RoomJoinAndSpin(Portal p, SlotHub hub, Component rooms, VQRNew.ViewContainer container, TextNumberHelper balance, string game)
        {
            WaitConnected(hub);
            ((Button[])rooms.GetType().GetField("BtnRooms").GetValue(rooms))[1].onClick.Invoke();
            Assert.True(Host.RunUntil(() => !rooms.gameObject.activeSelf));
            // A spin the balance cannot pay is refused with the message, and the spin button comes back.
            p.Server.AccountNamed("player1").NormelorBalance = 10000;
            container.BtnSpin.onClick.Invoke();
            Assert.True(Host.RunUntil(() => p.Scene.Game.Message.TxtMessage.text.Contains("20.000") && container.BtnSpin.interactable));
            p.Server.AccountNamed("player1").NormelorBalance = 50000;
            p.Server.NextReels.Enqueue(ThreeFours);
            container.BtnSpin.onClick.Invoke();
            Assert.True(Host.RunUntil(() => p.Server.SlotSpins.Count == 1 && container.BtnSpin.interactable));
            // The spin call lists all twenty lines, 1 to 20, joined by commas.
            Assert.Equal(game + ".Spin(\"" + string.Join(",", Enumerable.Range(1, 20)) + "\")", p.Server.SlotCalls.Last());
            Assert.Equal("4.000", container.TxtWin.text);
            // 50,000 − 20,000 + 4,000 = 34,000 on the header.
            Assert.Equal(50000 - 20000 + 4000, balance.GetValue());
            Assert.DoesNotContain("Exception:", p.Errors.ToString());
        }

        /// <summary>A multi-slot tile with the children ScriptButtonSlot looks up.</summary>
        static ScriptButtonSlot Tile(GameObject root, string name)
        {
            // A tile is a button whose children carry the texts, focus image, status button and
            // effect objects.
            var tile = FirstScene.Child<Button>(root, name).gameObject;
            foreach (var text in new[] { "TxtPrizeValue", "TxtBet", "Effect/ImgEffectJackpot/TxtJackpot", "Effect/ImgEffectBigwin/TxtBigwin", "Effect/ImgEffectFree/TxtFreeCount" })
            {
                At(tile, text).AddComponent<Text>();
            }
            At(tile, "TxtJackpot").AddComponent<Text>();
            At(tile, "TxtJackpot").AddComponent<TextNumberHelper>();
            var status = At(tile, "BtnStatus").AddComponent<Button>();
            // The status button's target graphic is its own Image.
            status.targetGraphic = status.gameObject.AddComponent<Image>();
            At(tile, "ImgFocus");
            At(tile, "Effect/ImgEffectBonus");
            return tile.AddComponent<ScriptButtonSlot>();
        }

        static void WaitConnected(SlotHub hub)
        {
            Assert.True(Host.RunUntil(() => hub.State == BestHTTP.SignalR.ConnectionStates.Connected));
        }

        static Portal LoggedIn()
        {
            var p = new Portal();
            p.Login("player1", "123456");
            return p;
        }

        [Fact]
        public void VqrNewJoinsARoomAndSpinsWithTheServersReels()
        {
            using (var p = LoggedIn())
            {
                var scene = new VqrNewScene();
                scene.JoinRoom(p, 2);
                Assert.Equal(2, scene.Slot.RoomId);
                // Room 2 sets the stake to 1,000.
                Assert.Equal(1000, VQRNew.MenuManager.Instance.BetValue);

                scene.SpinAndWait(p, ThreeFours);
                var spin = p.Server.SlotSpins.Last();
                // Three 4s pay four times the stake: 1,000 × 4 = 4,000.
                Assert.Equal(1000 * 4, spin.Prize);
                Assert.Equal("VQRNew.Spin(\"" + string.Join(",", Enumerable.Range(1, 20)) + "\")", p.Server.SlotCalls.Last());
                var items = VQRNew.SpinManager.Instance.ListItem.Select(i => i.GetComponent<Image>().sprite).ToArray();
                // Sprites are zero-based: item 4 at reel index 5 shows sprite 3.
                Assert.Same(VQRNew.SpinManager.Instance.ListSprite[3], items[5]);
                // The session number shown is the spin id with a leading #.
                Assert.Equal("#" + spin.SpinID, scene.Container.TxtMaPhien.text);
                // 50,000 − 20 × 1,000 + 4,000 = 34,000.
                Assert.Equal(50000 - 20 * 1000 + 4000, GameManager.Instance.AccountInfo.NormelorBalance);
                Assert.True(Host.RunUntil(() => scene.Container.TxtWin.text == "4.000"));
            }
        }

        [Fact]
        public void VqrNewEvenLinesChosenAreSpunAndPricedAtTheirCount()
        {
            using (var p = LoggedIn())
            {
                var scene = new VqrNewScene();
                // The lines panel starts inactive; BtnLines opens it.
                var panel = FirstScene.Panel("PanelLines", scene.Slot.gameObject, false);
                var lines = Fill(panel.AddComponent<VQRNew.SelectLinesManager>());
                lines.PanelContent.AddComponent<RectTransform>();
                lines.PrefabBtn = FirstScene.Child<Button>(panel, "Line").gameObject.AddComponent<VQRNew.LineObject>();
                lines.PrefabBtn.lineImage = lines.PrefabBtn.gameObject.AddComponent<Image>();
                lines.ListImageLineActive = Sprites(20);
                lines.ListImageLineInActive = Sprites(20);
                lines.ViewManager = scene.Slot.View;
                scene.Container.PanelSelectLines = panel;
                scene.JoinRoom(p, 1);

                scene.Container.BtnLines.onClick.Invoke();
                Host.Run(2);
                // BtnChan keeps the even lines, ten of them, so at room 1's stake of 100 the total
                // is 1,000.
                lines.BtnChan.onClick.Invoke();
                lines.BtnClose.onClick.Invoke();
                Assert.False(panel.activeSelf);
                Assert.Equal("10", scene.Container.TxtLineNumber.text);
                Assert.Equal("1.000", scene.Container.TxtTotalBet.text);
                scene.SpinAndWait(p, Lose);
                // Only the chosen lines are sent, and only 1,000 is charged.
                Assert.Equal("VQRNew.Spin(\"2,4,6,8,10,12,14,16,18,20\")", p.Server.SlotCalls.Last());
                Assert.Equal(50000 - 1000, GameManager.Instance.AccountInfo.NormelorBalance);
            }
        }

        [Fact]
        public void VqrNewSpinRefusedForMoneyStopsTheReelsAndGivesTheButtonsBack()
        {
            using (var p = LoggedIn())
            {
                var scene = new VqrNewScene();
                // Room 3 plays 20 lines at 10,000 = 200,000, more than the 50,000 balance.
                scene.JoinRoom(p, 3);
                p.Server.NextReels.Enqueue(Lose);
                scene.Container.BtnSpin.onClick.Invoke();
                Assert.True(Host.RunUntil(() => scene.Slot.View.IsSpinDone && scene.Container.BtnSpin.interactable));
                // The server records no spin and the balance is unchanged, yet the reels stop and
                // the button comes back.
                Assert.Empty(p.Server.SlotSpins);
                Assert.Contains("200.000", p.Scene.Game.Message.TxtMessage.text);
                Assert.Equal(50000, GameManager.Instance.AccountInfo.NormelorBalance);
            }
        }

        [Fact]
        public void VqrNewFreeSpinsRunOnTheSubGameStackAndReturnToTheNormalGame()
        {
            using (var p = LoggedIn())
            {
                var scene = new VqrNewScene();
                scene.JoinRoom(p, 1);
                scene.SpinAndWait(p, FreeSpins);
                // The five free spins are queued after the trigger spin has been played.
                for (int i = 0; i < 5; i++) p.Server.NextReels.Enqueue(Lose);
                Assert.True(Host.RunUntil(() => p.Server.SlotSpins.Count == 6, 30));
                Assert.True(Host.RunUntil(() => !scene.Slot.View.ViewFree.IsPlaying() && scene.Slot.View.ViewNormal.IsPlaying(), 30));
                // CountFree reads 5, the number of free spins played.
                Assert.Equal(5, scene.Slot.View.CountFree);
                // Only the trigger spin costs 20 × 100 = 2,000; all six prizes are added.
                Assert.Equal(50000 - 2000 + p.Server.SlotSpins.Sum(s => s.Prize), GameManager.Instance.AccountInfo.NormelorBalance);
                Assert.True(scene.Container.BtnSpin.interactable);
            }
        }

        [Fact]
        public void VqrNewAutoSpinGoesOnUntilAJackpot()
        {
            using (var p = LoggedIn())
            {
                var scene = new VqrNewScene();
                scene.JoinRoom(p, 1);
                p.Server.NextReels.Enqueue(Lose);
                p.Server.NextReels.Enqueue(ThreeFours);
                p.Server.NextReels.Enqueue(Jackpot);
                for (int i = 0; i < 5; i++) p.Server.NextReels.Enqueue(Lose);
                scene.Container.BtnAutoSpin.onClick.Invoke();
                // Auto-spin stops at the jackpot, the third spin, even though five more reels are
                // queued.
                Assert.True(Host.RunUntil(() => p.Server.SlotSpins.Count == 3 && scene.Slot.View.IsSpinDone, 30));
                // Two hundred extra frames confirm that no fourth spin starts.
                Host.Run(200);
                Assert.Equal(3, p.Server.SlotSpins.Count);
                Assert.False(VQRNew.NormalGameManager.Instance.IsAutoSpin);
                // The jackpot prize is at least 100 × 5,000.
                Assert.True(p.Server.SlotSpins.Last().JackpotPrize >= 100 * 5000);
                Assert.True(scene.Container.BtnAutoSpin.gameObject.activeSelf);
            }
        }
    
        [Fact]
        public void VqrNewBonusGameRunsOnTheStackAndPaysIntoTheBalance()
        {
            using (var p = LoggedIn())
            {
                var scene = new VqrNewScene();
                scene.JoinRoom(p, 1);
                scene.SpinAndWait(p, Bonus);
                var view = scene.Slot.View;
                // The bonus spin sets CanPlayBonus, and the bonus view takes over from the normal
                // one.
                Assert.True(view.CanPlayBonus);
                Assert.True(Host.RunUntil(() => view.ViewBonus.IsPlaying() && p.Server.SlotCalls.Last() == "VQRNew.PlayBonusGame(1)"));
                Assert.False(view.ViewNormal.IsPlaying());
                var bonus = VQRNew.BonusManager.Instance;
                Assert.Equal(10, bonus.ListBonusData.Count);
                // Of ten bonus entries, exactly one pays nothing, the one with PrizeID 210.
                Assert.Equal(new[] { 210 }, bonus.ListBonusData.Where(d => d.PrizeValue == 0).Select(d => d.PrizeID));
                // Quick play reveals the rest and Close returns to the normal game.
                bonus.BtnQuickPlay.onClick.Invoke();
                bonus.BtnClose.onClick.Invoke();
                Assert.True(view.ViewNormal.IsPlaying());
                Assert.False(view.ViewBonus.IsPlaying());
                long paid = bonus.ListBonusData.Sum(d => d.PrizeValue);
                // The header balance includes the trigger spin's prize and the sum of the bonus
                // entries.
                Assert.Equal(50000 - 2000 + p.Server.SlotSpins[0].Prize + paid, scene.Header.TxtNormelorNumber.GetValue());
                Assert.True(scene.Container.BtnSpin.interactable);
            }
        }

        [Fact]
        public void VqrNewHistoryCountsTheBonusInTheWinAndTheJackpotListNamesTheWinner()
        {
            using (var p = LoggedIn())
            {
                var scene = new VqrNewScene();
                var root = scene.Slot.gameObject;
                Add<VQRNew.VQRNew_Statistic>(root, "Statistic");
                var pages = Add<VQRNew.StatisticManager>(root, "Pages");
                // Ten jackpot rows and ten history rows, filled in the statistic pages.
                pages.ListJackpotEntry = Enumerable.Range(1, 10).Select(i => Add<VQRNew.JackPotEntry>(pages.gameObject, "Jackpot" + i)).ToArray();
                pages.ListHistoryEntry = Enumerable.Range(1, 10).Select(i => Add<VQRNew.VQRHistoryEntry>(pages.gameObject, "History" + i)).ToArray();
                scene.JoinRoom(p, 1);
                scene.SpinAndWait(p, Jackpot);
                p.Server.NextReels.Enqueue(Bonus);
                scene.Container.BtnSpin.onClick.Invoke();
                // The second spin triggers the bonus, whose value the history must count in that
                // spin's win.
                Assert.True(Host.RunUntil(() => p.Server.SlotSpins.Count == 2));

                scene.Header.BtnHistory.onClick.Invoke();
                var row = pages.ListHistoryEntry[0];
                Assert.True(Host.RunUntil(() => row.TxtResult.text.Length > 0));
                var bonusSpin = p.Server.SlotSpins[1];
                // BonusData holds ';'-separated records; the fourth comma-separated field of each
                // is its prize, and these are summed.
                long bonus = bonusSpin.BonusData.Split(';').Sum(b => long.Parse(b.Split(',')[3]));
                Assert.Equal("20 dòng", row.TxtResult.text);
                Assert.Equal(Utils.NumberGroup(bonusSpin.Prize + bonus), row.TxtWin.text);
                // The history row shows the stake of 20 lines × 100: 2.000.
                Assert.Equal("2.000", row.TxtNormelor.text);

                scene.Header.BtnJackpot.onClick.Invoke();
                var entry = pages.ListJackpotEntry[0];
                Assert.True(Host.RunUntil(() => entry.TxtUsername.text.Length > 0));
                Assert.Equal("player1", entry.TxtUsername.text);
                Assert.Equal("1", entry.TxtJackNum.text);
                // The jackpot row names the winner, counts one jackpot and carries the first
                // spin's slots.
                Assert.Equal(p.Server.SlotSpins[0].Slots, entry.SlotData);
                // Only one jackpot has happened, so the second row is hidden or empty.
                Assert.False(pages.ListJackpotEntry[1].gameObject.activeSelf && pages.ListJackpotEntry[1].TxtUsername.text.Length > 0);
            }
        }

        [Fact]
        public void VqrNewSpinInAMultiSlotGoesToSpinMultiWithTheMerchantId()
        {
            using (var p = LoggedIn())
            {
                var scene = new VqrNewScene();
                scene.JoinRoom(p, 1);
                // A non-zero merchant id switches the spin call to SpinMulti with the id appended.
                scene.Slot.MerchantId = 999;
                scene.SpinAndWait(p, ThreeFours);
                Assert.Equal("VQRNew.SpinMulti(\"" + string.Join(",", Enumerable.Range(1, 20)) + "\",999)", p.Server.SlotCalls.Last());
                Assert.Equal("#" + p.Server.SlotSpins[0].SpinID, scene.Container.TxtMaPhien.text);
            }
        }

        [Fact]
        public void SubGameStackResumesTheGameBelowAndUnlinksAFinishedOneBelowTheTop()
        {
            // The sub-game stack is tested on a bare manager; no Portal is used, so Host.Reset
            // cleans up at the end.
            var slot = new GameObject("Slot").AddComponent<Olympia.OlympiaManager>();
            SubGameView normal = new SubGameView(), auto = new SubGameView(), free = new SubGameView(), bonus = new SubGameView();
            int resumed = 0;
            auto.OnResume = () => resumed++;
            slot.SetAutoSpinGame(auto);
            slot.SetFreeSpinGame(free);
            slot.SetBonusGame(bonus);
            slot.SetNormalSpinGame(normal);
            slot.PlayAutoSpin();
            slot.PlayFreeSpin();
            // Starting free spins over auto-spin pauses auto-spin.
            Assert.False(auto.IsPlaying());
            slot.PlayBonusGame();
            // Free spins end while the bonus game is on top, so they are unlinked and the bonus
            // game's last game becomes auto-spin.
            slot.ResumeLastGame(free);
            Assert.Same(auto, bonus.GetLastGame());
            // Ending the bonus game resumes auto-spin once, which calls its OnResume.
            slot.OnBonusGameEnd();
            Assert.True(auto.IsPlaying());
            Assert.Equal(1, resumed);
            // Ending auto-spin goes back to the normal game at the bottom of the stack.
            slot.ResumeLastGame(auto);
            Assert.True(normal.IsPlaying());
            Assert.False(auto.IsPlaying());
            Host.Reset();
        }

        [Fact]
        public void OlympiaSpinsTheChosenLinesAndBetAndShowsTheBalance()
        {
            using (var p = LoggedIn())
            {
                var slot = OlympiaScene();
                WaitConnected(slot.Hub);
                Assert.True(Host.RunUntil(() => slot.GamePlayer != null));
                Olympia.MenuManager.Instance.UpBetValue();
                // One step up gives a stake of 1,000; ten lines × 1,000 = 10,000 total.
                Olympia.MenuManager.Instance.SetNumberLine(10);
                Assert.Equal("10.000", slot.Container.TxtTotalBetValue.values[0]);
                p.Server.NextReels.Enqueue(ThreeFours);
                slot.Container.BtnSpin.onClick.Invoke();
                Assert.True(Host.RunUntil(() => p.Server.SlotSpins.Count == 1 && !slot.View.IsOnSpinDone, 20));
                Assert.Contains("Olympia.GetJackpot(1,1000)", p.Server.SlotCalls);
                // Olympia's call order is lines, then 1, then the stake.
                Assert.Equal("Olympia.Spin(10,1,1000)", p.Server.SlotCalls.Last());
                Assert.Equal(4000, p.Server.SlotSpins[0].Prize);
                // 50,000 − 10,000 + 4,000 = 44,000.
                Assert.Equal(50000 - 10000 + 4000, Olympia.TopHeaderManager.Instance.TxtNormelorNumber.GetValue());
                Assert.True(slot.Container.BtnSpin.interactable);
            }
        }

        [Fact]
        public void OlympiaBonusPickedTargetByTargetEndsWithTheCoinAndPaysIntoTheBalance()
        {
            using (var p = LoggedIn())
            {
                var slot = OlympiaScene();
                SceneBuilder.Prefabs[typeof(Olympia.BonusManager)] = new[] { "PanelMinigame_1/Bocap:AnimationControl", "PanelMinigame_1/TxtHitPrize:Text",
                    "PanelMinigame_1/TxtAward/TxtAwardPrize:TextNumberHelper", "PanelMinigame_1/ImgTimer/TxtTimer:Text", "PanelMinigame_2/TxtAwarded:Text",
                    "PanelResult/TxtResultValue:Text", "PanelResult/BtnClose:Button", "BtnLobby:Button" }
                    .Concat(Enumerable.Range(1, 12).Select(i => "PanelMinigame_1/AttackPoints/Btn" + i + ":Button"))
                    .Concat(Enumerable.Range(0, 3).SelectMany(i => new[] { "PanelMinigame_2/PanelContent/BtnItem_" + i + ":Button", "PanelMinigame_2/PanelContent/TxtMultiplier_" + i + ":Text", "PanelMinigame_2/PanelContent/Flame" + i })).ToArray();
                var bonus = SceneBuilder.Build<Olympia.BonusManager>(parent: slot.transform).transform;
                // Both panels start hidden so the waits can see them open.
                At(bonus.gameObject, "PanelMinigame_2").SetActive(false);
                var result = At(bonus.gameObject, "PanelResult");
                result.SetActive(false);
                // Target listeners read the selected object from the event system, so each tap
                // selects its target first.
                var events = new GameObject("EventSystem").AddComponent<UnityEngine.EventSystems.EventSystem>();
                WaitConnected(slot.Hub);
                Assert.True(Host.RunUntil(() => slot.GamePlayer != null));
                p.Server.NextReels.Enqueue(Bonus);
                slot.Container.BtnSpin.onClick.Invoke();
                Assert.True(Host.RunUntil(() => slot.View.ViewBonus.IsPlaying(), 30));
                // Four targets are tapped; their 100 to 400 sum to 1,000.
                for (int i = 1; i <= 4; i++)
                {
                    var target = bonus.Find("PanelMinigame_1/AttackPoints/Btn" + i).GetComponent<Button>();
                    Assert.True(Host.RunUntil(() => target.interactable));
                    events.SetSelectedGameObject(target.gameObject);
                    target.onClick.Invoke();
                }
                Assert.True(Host.RunUntil(() => At(bonus.gameObject, "PanelMinigame_2").activeSelf));
                bonus.Find("PanelMinigame_2/PanelContent/BtnItem_0").GetComponent<Button>().onClick.Invoke();
                // Targets paying 100 to 400, times the coin's 3 (three 5s).
                Assert.True(Host.RunUntil(() => result.activeSelf && bonus.Find("PanelResult/TxtResultValue").GetComponent<Text>().text == "1.000 x 3 = 3.000"));
                // The spin costs 25 lines × 100 = 2,500; the 3,000 bonus and the spin's prize are
                // added.
                long balance = 50000 - 2500 + p.Server.SlotSpins[0].Prize + 3000;
                Assert.True(Host.RunUntil(() => Olympia.TopHeaderManager.Instance.TxtNormelorNumber.GetValue() == balance));
                Assert.Equal(balance, p.Server.AccountNamed("player1").NormelorBalance);
                bonus.Find("PanelResult/BtnClose").GetComponent<Button>().onClick.Invoke();
                Assert.True(Host.RunUntil(() => slot.View.ViewNormal.IsPlaying() && slot.Container.BtnSpin.interactable));
                Assert.DoesNotContain("Exception:", p.Errors.ToString());
            }
        }

        [Fact]
        public void OlympiaLinesWrapWithinOneToTwentyFive()
        {
            using (var p = LoggedIn())
            {
                var slot = OlympiaScene();
                Host.Run(2);
                var menu = Olympia.MenuManager.Instance;
                // Lines start at 25, wrap up to 1 and back down to 25.
                Assert.Equal(25, menu.LineNumber);
                menu.UpNumberLine();
                Assert.Equal(1, menu.LineNumber);
                menu.DownNumberLine();
                Assert.Equal(25, menu.LineNumber);
                Assert.Equal("25", slot.Container.TxtLineNumber.text);
                // 25 lines × 100 = 2,500 total.
                Assert.Equal("2.500", slot.Container.TxtTotalBetValue.values[0]);
            }
        }

        [Fact]
        public void OlympiaAutoSpinCountsDownAndEnds()
        {
            using (var p = LoggedIn())
            {
                var slot = OlympiaScene();
                WaitConnected(slot.Hub);
                Assert.True(Host.RunUntil(() => slot.GamePlayer != null));
                for (int i = 0; i < 6; i++) p.Server.NextReels.Enqueue(Lose);
                // The first auto-spin option plays five spins; a sixth reel set is queued so a
                // spin too many would be recorded.
                Olympia.MenuManager.Instance.SetAutoSpin(0);
                Assert.True(Host.RunUntil(() => p.Server.SlotSpins.Count == 5 && !slot.View.ViewAuto.IsPlaying(), 30));
                // A hundred extra frames confirm the count stays at five.
                Host.Run(100);
                Assert.Equal(5, p.Server.SlotSpins.Count);
                Assert.True(slot.View.ViewNormal.IsPlaying());
                Assert.False(Olympia.NormalGameManager.Instance.IsAutoSpin);
            }
        }

        [Fact]
        public void OlympiaHistoryPageListsThePlayersSpins()
        {
            using (var p = LoggedIn())
            {
                var slot = OlympiaScene();
                WaitConnected(slot.Hub);
                Assert.True(Host.RunUntil(() => slot.GamePlayer != null));
                p.Server.NextReels.Enqueue(ThreeFours);
                slot.Container.BtnSpin.onClick.Invoke();
                Assert.True(Host.RunUntil(() => p.Server.SlotSpins.Count == 1));
                slot.Container.BtnHistory.onClick.Invoke();
                var rows = Olympia.StatisticManager.Instance.Rows;
                Assert.True(Host.RunUntil(() => rows[0].text.Length > 0));
                Assert.True(slot.Container.PanelStatistic.activeSelf);
                // The row starts with #1 and ends with the stake 100, 25 lines and the prize,
                // separated by two spaces.
                Assert.StartsWith("#1 ", rows[0].text);
                Assert.EndsWith("  100  25  " + Utils.NumberGroup(p.Server.SlotSpins[0].Prize), rows[0].text);
                // Only one spin exists, so the second row is empty and the page reads 1/1.
                Assert.Equal("", rows[1].text);
                Assert.Equal("1/1", Olympia.StatisticManager.Instance.TxtPage.text);
            }
        }

        [Fact]
        public void DancingSpinsWithItsArgumentOrderAndStopsAutoSpinOnAJackpot()
        {
            using (var p = LoggedIn())
            {
                var slot = DancingJoinedAtBet100();
                p.Server.NextReels.Enqueue(Lose);
                p.Server.NextReels.Enqueue(Jackpot);
                for (int i = 0; i < 3; i++) p.Server.NextReels.Enqueue(Lose);
                Dancing.MenuManager.Instance.ListBtnAuto[0].onClick.Invoke();
                // Auto-spin stops at the jackpot on the second spin, leaving three reel sets
                // unused.
                Assert.True(Host.RunUntil(() => p.Server.SlotSpins.Count == 2 && !slot.View.ViewAuto.IsPlaying(), 30));
                Host.Run(100);
                Assert.Equal(2, p.Server.SlotSpins.Count);
                // Dancing orders its arguments 1, stake, lines, where Olympia puts the lines
                // first.
                Assert.Equal("Dancing.Spin(1,100,25)", p.Server.SlotCalls.Last());
                Assert.True(p.Server.SlotSpins[1].JackpotPrize > 0);
            }
        }
    
        [Fact]
        public void VqrJoinsARoomAndSpinsAtTheRoomsBet()
        {
            using (var p = LoggedIn())
            {
                var slot = VqrScene();
                RoomJoinAndSpin(p, slot.Hub, Vqr.SelectRoomManager.Instance, slot.Container, Vqr.TopHeaderManager.Instance.TxtNormelorNumber, "VQR");
                Assert.Equal(1000, Vqr.MenuManager.Instance.BetValue);
            }
        }

        [Fact]
        public void VqrFreeSpinsEndInTheAutoSpinTheyInterrupted()
        {
            using (var p = LoggedIn())
            {
                var slot = VqrScene();
                WaitConnected(slot.Hub);
                // BtnRooms[0] joins room 1.
                Vqr.SelectRoomManager.Instance.BtnRooms[0].onClick.Invoke();
                Assert.True(Host.RunUntil(() => slot.GamePlayer != null));
                p.Server.NextReels.Enqueue(FreeSpins);
                for (int i = 0; i < 10; i++) p.Server.NextReels.Enqueue(Lose);
                slot.Container.BtnAutoSpin.onClick.Invoke();
                // Eight spins are the auto-spin's trigger, five free spins and two auto spins
                // after them.
                Assert.True(Host.RunUntil(() => p.Server.SlotSpins.Count == 8, 60));
                Assert.Equal(5, slot.View.CountFree);
                // The stop button still showing means auto-spin resumed after the free spins.
                Assert.True(slot.Container.BtnStopAutoSpin.gameObject.activeSelf);
                slot.Container.BtnStopAutoSpin.onClick.Invoke();
                Assert.True(Host.RunUntil(() => slot.Container.BtnSpin.interactable && slot.Container.BtnAutoSpin.gameObject.activeSelf));
                Assert.DoesNotContain("Exception:", p.Errors.ToString());
            }
        }

        [Fact]
        public void OceanJoinsARoomAndSpinsAtTheRoomsBet()
        {
            using (var p = LoggedIn())
            {
                var slot = RoomScene<Ocean.OceanManager>(typeof(Ocean.OceanHub), typeof(Ocean.ViewManager), typeof(Ocean.ViewContainer),
                    typeof(Ocean.SoundManager), typeof(Ocean.TopHeaderManager), typeof(Ocean.MenuManager), typeof(Ocean.SelectRoomManager));
                // Ocean's calls use the name OceanOld.
                RoomJoinAndSpin(p, slot.Hub, Ocean.SelectRoomManager.Instance, slot.Container, Ocean.TopHeaderManager.Instance.TxtNormelorNumber, "OceanOld");
                Assert.Equal(2, slot.RoomId);
            }
        }
    
        [Fact]
        public void MultiSlotSpinsAMinimizedGameThroughItsHubAsMerchant999UntilAJackpot()
        {
            using (var p = LoggedIn())
            {
                // A QuickLinkLoader is created first, before the multi-slot panel and its tiles
                // are built.
                new GameObject("QuickLink").AddComponent<QuickLinkLoader>();
                var root = new GameObject("MultiSlot");
                root.SetActive(false);
                var multi = Fill(root.AddComponent<MultiSlotManager>());
                multi.BtnVqr = Tile(root, "BtnVqr");
                multi.BtnOlympia = Tile(root, "BtnOlympia");
                multi.BtnOcean = Tile(root, "BtnOcean");
                multi.BtnDancing = Tile(root, "BtnDancing");
                root.SetActive(true);
                var slot = VqrScene();
                WaitConnected(slot.Hub);
                Vqr.SelectRoomManager.Instance.BtnRooms[0].onClick.Invoke();
                // The multi-slot panel receives the VQR game's data once the room is joined.
                Assert.True(Host.RunUntil(() => multi.VqrData != null));
                multi.BtnVqr.GetComponent<Button>().onClick.Invoke();
                // Choosing the tile gives the game merchant id 999.
                Assert.Equal(999, slot.MerchantId);

                p.Server.NextReels.Enqueue(Lose);
                p.Server.NextReels.Enqueue(ThreeFours);
                p.Server.NextReels.Enqueue(Jackpot);
                p.Server.NextReels.Enqueue(Lose);
                // A minimised tile with its auto state on keeps spinning VQR in the background.
                multi.BtnVqr.Status = ESlotState.Minimize;
                multi.SetBtnChoseSlotState(SlotGame.VQR, true);
                // Spinning stops at the jackpot, the third spin, and the tile stays minimised.
                Assert.True(Host.RunUntil(() => p.Server.SlotSpins.Count == 3 && multi.BtnVqr.Status == ESlotState.Minimize, 30));
                Host.Run(300);
                Assert.Equal(3, p.Server.SlotSpins.Count);
                // Every background spin went through SpinMulti with all twenty lines and merchant
                // 999.
                Assert.All(p.Server.SlotCalls.Where(c => c.StartsWith("VQR.Spin")), c => Assert.Equal("VQR.SpinMulti(\"" + string.Join(",", Enumerable.Range(1, 20)) + "\",999)", c));
            }
        }
    
        [Fact]
        public void DancingCrazyBonusPaysIntoTheHeadersBalance()
        {
            using (var p = LoggedIn())
            {
                var slot = DancingJoinedAtBet100();
                p.Server.NextReels.Enqueue(Bonus);
                slot.Container.BtnSpin.onClick.Invoke();
                Assert.True(Host.RunUntil(() => p.Server.SlotCalls.Last().StartsWith("Dancing.PlayCrazyBonusAll") && slot.Container.BtnSpin.interactable, 30));
                // The crazy bonus pays 100 × (55 − 4) = 5,100 at a stake of 100.
                long bonus = 100 * (55 - 4);
                Assert.Equal(Utils.NumberGroup(bonus), slot.Container.TxtWin.text);
                // The spin costs 25 × 100 = 2,500; the spin's prize and the bonus are added.
                long balance = 50000 - 2500 + p.Server.SlotSpins[0].Prize + bonus;
                Assert.True(Host.RunUntil(() => Dancing.TopHeaderManager.Instance.TxtNormelorNumber.GetValue() == balance));
                Assert.True(slot.View.ViewNormal.IsPlaying());
                Assert.DoesNotContain("Exception:", p.Errors.ToString());
            }
        }

        [Fact]
        public void DancingSpinRefusedForMoneyStopsTheReelsAndShowsTheMessage()
        {
            using (var p = LoggedIn())
            {
                var slot = DancingScene();
                WaitConnected(slot.Hub);
                Assert.True(Host.RunUntil(() => slot.GamePlayer != null));
                // Stepping down from the lowest stake wraps to 10,000, so 25 lines cost 250,000,
                // more than the 50,000 balance.
                Dancing.MenuManager.Instance.DownBetValue();
                Assert.Equal(10000, Dancing.MenuManager.Instance.GetBetValue());
                slot.Container.BtnSpin.onClick.Invoke();
                // The server refuses: the reels stop, no spin is recorded and the button comes
                // back.
                Assert.True(Host.RunUntil(() => slot.View.IsStop && !slot.View.IsOnSpinDone && slot.Container.BtnSpin.interactable, 20));
                Assert.Equal("Dancing.Spin(1,10000,25)", p.Server.SlotCalls.Last());
                Assert.Empty(p.Server.SlotSpins);
                Assert.Equal("Số dư không đủ", p.Scene.Game.Message.TxtMessage.text);
                Assert.Equal(50000, GameManager.Instance.AccountInfo.NormelorBalance);
            }
        }

        [Fact]
        public void OlympiaStartedInTrialGoesBackToTheRealLinesBetAndBalance()
        {
            using (var p = LoggedIn())
            {
                var slot = OlympiaScene();
                // The trial flag is static, so the scene can start again in trial mode.
                Olympia.MenuManager.IsPlayReal = false;
                WaitConnected(slot.Hub);
                Assert.True(Host.RunUntil(() => slot.GamePlayer != null));
                // Trial mode shows the trial marker.
                Assert.True(slot.Container.ImgPlayTry.activeSelf);
                slot.Container.BtnPlayReal.onClick.Invoke();
                // Switching to real play shows the account's 50,000.
                Assert.Equal(50000, Olympia.TopHeaderManager.Instance.TxtNormelorNumber.GetValue());
                p.Server.NextReels.Enqueue(Lose);
                slot.Container.BtnSpin.onClick.Invoke();
                Assert.True(Host.RunUntil(() => p.Server.SlotSpins.Count == 1 && slot.Container.BtnSpin.interactable, 20));
                // Real play spins 25 lines at a stake of 100.
                Assert.Equal("Olympia.Spin(25,1,100)", p.Server.SlotCalls.Last());
            }
        }

        [Fact]
        public void OlympiaFreeSpinResultClosedByHandGoesBackToTheNormalGame()
        {
            using (var p = LoggedIn())
            {
                var slot = OlympiaScene();
                var free = Olympia.FreeSpinManager.Instance;
                // The result popup starts hidden so its opening can be awaited.
                free.PopupResult.SetActive(false);
                WaitConnected(slot.Hub);
                Assert.True(Host.RunUntil(() => slot.GamePlayer != null));
                p.Server.NextReels.Enqueue(FreeSpins);
                for (int i = 0; i < 6; i++) p.Server.NextReels.Enqueue(Lose);
                slot.Container.BtnSpin.onClick.Invoke();
                Assert.True(Host.RunUntil(() => free.PopupResult.activeSelf, 60));
                free.BtnClose.onClick.Invoke();
                // Closing the result by hand gives the spin button back at once.
                Assert.True(slot.Container.BtnSpin.interactable);
                // A spin 2.2 seconds after is a normal one: no button comes back while the reels turn, nor the result after it.
                Host.Run(110);
                slot.Container.BtnSpin.onClick.Invoke();
                // Each of 300 frames checks that the button stays locked while the reels turn and
                // that the free-spin result does not open again.
                for (int i = 0; i < 300; i++)
                {
                    Host.Run();
                    Assert.True(slot.View.IsStop || !slot.Container.BtnSpin.interactable);
                    Assert.False(free.PopupResult.activeSelf);
                }
                // Seven spins are the trigger, the five free spins and the normal spin.
                Assert.Equal(7, p.Server.SlotSpins.Count);
                Assert.True(slot.View.ViewNormal.IsPlaying() && slot.Container.BtnSpin.interactable);
            }
        }
    }
}
