using System;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using VQRNew = Normelor.Slot.VuongQuocNormelorNew;

namespace Tests
{
    public class SlotsTests
    {
        // Reels (15 items, row by row) with a known outcome on the middle line (line 1).
        static readonly int[] Lose = { 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3, 4, 1, 2, 3 };
        static readonly int[] ThreeFours = { 1, 2, 3, 1, 2, 4, 4, 4, 1, 2, 3, 1, 2, 3, 1 };
        static readonly int[] Jackpot = { 1, 2, 3, 1, 2, 7, 7, 7, 7, 7, 3, 1, 2, 3, 1 };
        static readonly int[] FreeSpins = { 6, 2, 3, 1, 2, 1, 6, 3, 1, 2, 3, 1, 6, 4, 1 };

        /// <summary>Gives each empty scene field of a UI kind (objects, texts, buttons, images, sounds...) a child object, as the scene would.</summary>
        static T Fill<T>(T component) where T : Component
        {
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var field in component.GetType().GetFields(flags))
            {
                if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null) continue;
                if (field.GetValue(component) as UnityEngine.Object != null) continue;
                var t = field.FieldType;
                var child = new GameObject(field.Name);
                child.transform.SetParent(component.transform);
                if (t == typeof(GameObject)) field.SetValue(component, child);
                else if (t == typeof(Text) || t == typeof(Button) || t == typeof(Image) || t == typeof(AudioSource) || t == typeof(ButtonMultiEvent)) field.SetValue(component, child.AddComponent(t));
                else if (t == typeof(TextNumberHelper)) { child.AddComponent<Text>(); field.SetValue(component, child.AddComponent<TextNumberHelper>()); }
                else if (t == typeof(VQRNew.TextValueUpDown))
                {
                    child.AddComponent<Text>();
                    var upDown = child.AddComponent<VQRNew.TextValueUpDown>();
                    upDown.values = new[] { "100", "1.000", "10.000" };
                    field.SetValue(component, upDown);
                }
                else UnityEngine.Object.Destroy(child);
            }
            return component;
        }

        static T Add<T>(GameObject root, string name) where T : Component
        {
            return Fill(FirstScene.Child<T>(root, name));
        }

        static GameObject At(GameObject root, string path)
        {
            var t = root.transform;
            foreach (var part in path.Split('/'))
            {
                t = t.Find(part) ?? FirstScene.Panel(part, t.gameObject, true).transform;
            }
            return t.gameObject;
        }

        static Sprite[] Sprites(int n)
        {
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
                VQRNew.MenuManager.IsPlayReal = true;
                var root = new GameObject("VQRNewCanvas");
                root.SetActive(false);
                Container = Add<VQRNew.ViewContainer>(root, "Container");
                Slot = root.AddComponent<VQRNew.VQRNewManager>();
                Slot.Hub = root.AddComponent<VQRNew.VQRNewHub>();
                Slot.View = root.AddComponent<VQRNew.ViewManager>();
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
                reels.ListSpriteRoom1 = Sprites(7);
                reels.ListSpriteRoom2 = Sprites(7);
                reels.ListSpriteRoom3 = Sprites(7);

                var lines = At(root, "Lines");
                for (int i = 1; i <= 20; i++) At(lines, "L" + i + "/" + i);
                for (int i = 1; i <= 15; i++) At(lines, "Points/P" + i);
                var drawLine = lines.AddComponent<VQRNew.DrawLine>();
                drawLine.ImgLine = FirstScene.Child<Image>(root, "ImgLine");
                drawLine.SprLine = Sprites(3);

                var roomList = At(root, "SelectRoom");
                for (int i = 1; i <= 3; i++)
                {
                    var button = FirstScene.Child<Button>(roomList, "BtnRoom" + i);
                    At(button.gameObject, "ImgGlow" + i);
                    FirstScene.Child<Text>(button.gameObject, "TxtJackpot" + i).gameObject.AddComponent<TextNumberHelper>();
                }
                Rooms = roomList.AddComponent<VQRNew.SelectRoomManager>();
                Rooms.Container = Container;
                var menu = Add<VQRNew.MenuManager>(root, "Menu");
                menu.Container = Container;
                menu.PanelSelectRoom = roomList;
                root.SetActive(true);
            }

            public void JoinRoom(Portal p, int room)
            {
                Assert.True(Host.RunUntil(() => Slot.Hub.State == BestHTTP.SignalR.ConnectionStates.Connected));
                Host.Run(2);
                Rooms.transform.Find("BtnRoom" + room).GetComponent<Button>().onClick.Invoke();
                Assert.True(Host.RunUntil(() => !Rooms.gameObject.activeSelf && Slot.GamePlayer != null));
            }

            public void SpinAndWait(Portal p, int[] reels)
            {
                p.Server.NextReels.Enqueue(reels);
                int spins = p.Server.SlotSpins.Count;
                Container.BtnSpin.onClick.Invoke();
                Assert.True(Host.RunUntil(() => p.Server.SlotSpins.Count > spins && Slot.View.IsSpinDone));
            }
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
                Assert.Equal(1000, VQRNew.MenuManager.Instance.BetValue);

                scene.SpinAndWait(p, ThreeFours);
                var spin = p.Server.SlotSpins.Last();
                Assert.Equal(1000 * 4, spin.Prize);
                Assert.Equal("VQRNew.Spin(\"" + string.Join(",", Enumerable.Range(1, 20)) + "\")", p.Server.SlotCalls.Last());
                var items = VQRNew.SpinManager.Instance.ListItem.Select(i => i.GetComponent<Image>().sprite).ToArray();
                Assert.Same(VQRNew.SpinManager.Instance.ListSprite[3], items[5]);
                Assert.Equal("#" + spin.SpinID, scene.Container.TxtMaPhien.text);
                Assert.Equal(50000 - 20 * 1000 + 4000, GameManager.Instance.AccountInfo.NormelorBalance);
                Assert.True(Host.RunUntil(() => scene.Container.TxtWin.text == "4.000"));
            }
        }

        [Fact]
        public void VqrNewSpinRefusedForMoneyStopsTheReelsAndGivesTheButtonsBack()
        {
            using (var p = LoggedIn())
            {
                var scene = new VqrNewScene();
                scene.JoinRoom(p, 3);
                p.Server.NextReels.Enqueue(Lose);
                scene.Container.BtnSpin.onClick.Invoke();
                Assert.True(Host.RunUntil(() => scene.Slot.View.IsSpinDone && scene.Container.BtnSpin.interactable));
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
                for (int i = 0; i < 5; i++) p.Server.NextReels.Enqueue(Lose);
                Assert.True(Host.RunUntil(() => p.Server.SlotSpins.Count == 6, 30));
                Assert.True(Host.RunUntil(() => !scene.Slot.View.ViewFree.IsPlaying() && scene.Slot.View.ViewNormal.IsPlaying(), 30));
                Assert.Equal(5, scene.Slot.View.CountFree);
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
                Assert.True(Host.RunUntil(() => p.Server.SlotSpins.Count == 3 && scene.Slot.View.IsSpinDone, 30));
                Host.Run(200);
                Assert.Equal(3, p.Server.SlotSpins.Count);
                Assert.False(VQRNew.NormalGameManager.Instance.IsAutoSpin);
                Assert.True(p.Server.SlotSpins.Last().JackpotPrize >= 100 * 5000);
                Assert.True(scene.Container.BtnAutoSpin.gameObject.activeSelf);
            }
        }
    }
}
