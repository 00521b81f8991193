/*
 * Plays the Lucky Wild slot mini game from its quick-link panel. The panel is built by hand and
 * reflection fills any UI field left empty, while the Portal's server is given fixed reels, wild
 * multipliers and spin logs to check against. Open logs player1 in, resets the static auto-spin
 * setting, builds the panel closed and then opens it. It returns only after the hub is connected
 * and room 1's jackpot shows. The tests then check single spins, the history and rank pages,
 * auto-spin counting down, and auto-spin stopping on a jackpot.
 */
using System.Linq;
using System.Reflection;
using Example;
using MiniGame.LuckyWild;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class LuckyWildTests
    {
        /// <summary>Gives each empty scene field of a UI kind (objects, texts, buttons, images, sounds) a child object, as the scene would.</summary>
        static T Fill<T>(T component) where T : Component
        {
            // Only public instance fields are considered; for each one a child object named after
            // the field is created before its type is checked.
            foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                // Fields that the scene or the caller already set are left alone, which lets Scene
                // assign reels and items first and call Fill afterwards.
                if (field.GetValue(component) as Object != null) continue;
                var t = field.FieldType;
                var child = new GameObject(field.Name);
                child.transform.SetParent(component.transform);
                if (t == typeof(GameObject)) field.SetValue(component, child);
                else if (t == typeof(Button)) { var button = child.AddComponent<Button>(); button.image = child.AddComponent<Image>(); field.SetValue(component, button); }
                else if (t == typeof(Text) || t == typeof(Image) || t == typeof(AudioSource) || t == typeof(Animator)) field.SetValue(component, child.AddComponent(t));
                else if (t == typeof(TextNumberHelper)) { child.AddComponent<Text>(); field.SetValue(component, child.AddComponent<TextNumberHelper>()); }
                else if (t == typeof(PageManager)) field.SetValue(component, Fill(child.AddComponent<PageManager>()));
                else Object.Destroy(child);
            }
            return component;
        }

        /// <summary>
        /// Adds a filled component of type T on a new child of root named after the type.
        /// </summary>
        static T Part<T>(GameObject root) where T : Component
        {
            var part = new GameObject(typeof(T).Name);
            part.transform.SetParent(root.transform);
            return Fill(part.AddComponent<T>());
        }

        static Sprite[] Sprites(int n)
        {
            // Every sprite gets a 10 by 10 rect, so code that reads the rect of a reel sprite
            // finds a real size.
            return Enumerable.Range(0, n).Select(i => new Sprite { name = "s" + i, rect = new Rect(0, 0, 10, 10) }).ToArray();
        }

        /// <summary>The quick-link panel holding the Lucky Wild panel (closed): manager, reels, sounds, effects and statistics.</summary>
        static LuckyWildManager Scene()
        {
            var quickLink = new GameObject("QuickLink").AddComponent<QuickLinkManager>();
            var root = new GameObject("LuckyWild");
            // The panel root stays inactive under the QuickLinkManager until Open turns it on, so
            // none of its components start before everything is wired.
            root.SetActive(false);
            root.transform.SetParent(quickLink.transform);
            quickLink.LuckyWild = root;
            var reels = new GameObject("Spin");
            reels.transform.SetParent(root.transform);
            var spin = reels.AddComponent<SpinManager>();
            spin.ListSprite = Sprites(7);
            spin.ListWildSprite = Sprites(5);
            // Three reel columns, each with a shown primary object and a hidden secondary object;
            // the secondaries carry a BlurSpin image.
            spin.PrimaryObj = Enumerable.Range(1, 3).Select(i => FirstScene.Panel("Primary" + i, reels, true)).ToArray();
            spin.SecondaryObj = Enumerable.Range(1, 3).Select(i => FirstScene.Panel("Secondary" + i, reels, false)).ToArray();
            foreach (var column in spin.SecondaryObj) FirstScene.Child<Image>(column, "BlurSpin");
            spin.Items = Enumerable.Range(0, 9).Select(i => FirstScene.Child<Image>(reels, "Item" + i)).ToArray();
            // Of the nine items, only indices 3 to 5 get an Animator; these are the middle row
            // that the reel arrays below decide wins from.
            foreach (var item in spin.Items.Skip(3).Take(3)) item.gameObject.AddComponent<Animator>();
            // Fill runs after the explicit assignments, so it only fills the SpinManager fields
            // still empty.
            Fill(spin);
            Part<SoundManager>(root);
            Part<EffectManager>(root);
            Part<StatisticManager>(root);
            // The manager is added last, once the sound, effect and statistics parts already exist
            // under the root.
            var manager = Fill(root.AddComponent<LuckyWildManager>());
            return manager;
        }

        /// <summary>player1 opens the panel from the quick links: the hub connects and room 1's jackpot shows.</summary>
        static LuckyWildManager Open(Portal p)
        {
            p.Login("player1", "123456");
            // A new player's room and money type: the setting is static and outlives the last test's choice.
            GameManager.AutoSlotMiniGames[GameManager.EMiniGame.LuckyWild] = new Assets.Scripts.Model.AutoMiniGame.AutoSlotMiniGame();
            var game = Scene();
            QuickLinkManager.Instance.LuckyWild.SetActive(true);
            Assert.True(Host.RunUntil(() => GameManager.Instance.LuckyWildHub.State == BestHTTP.SignalR.ConnectionStates.Connected));
            // Room 1's jackpot is expected at 1000 × 5000 = 5.000.000 before any spin.
            Assert.True(Host.RunUntil(() => game.TxtJackpot.GetValue() == 1000 * 5000));
            return game;
        }

        [Fact]
        public void SpinChargesTheRoomBetStopsOnTheServersReelsAndShowsTheWin()
        {
            using (var p = new Portal())
            {
                var game = Open(p);

                // Room 2 bets 5.000; the middle row 4, wild, 4 pays 4 x the bet x the wild's 3.
                game.BtnRoom2.onClick.Invoke();
                p.Server.NextLuckyWildReels.Enqueue(new[] { 2, 3, 5, 4, 1, 4, 6, 2, 3 });
                p.Server.NextLuckyWildMultipliers.Enqueue(3);
                game.BtnSpin.onClick.Invoke();
                // The spin button is locked from the click until the reels have stopped, which can
                // take up to 60 steps.
                Assert.False(game.BtnSpin.interactable);
                Assert.True(Host.RunUntil(() => game.BtnSpin.interactable, 60));

                Assert.Equal("#1", game.TxtSession.text);
                // The reel value 1 at index 4 is expected to show ListSprite[0], and the wild
                // multiplier 3 appears as "3x".
                Assert.Same(SpinManager.Instance.ListSprite[0], SpinManager.Instance.Items[4].sprite);
                Assert.Equal("3x", SpinManager.Instance.TxtWildMultiplier2.text);
                Assert.Equal("60.000", game.TxtWinValue.text);
                // Balance 50000 − 5000 bet + 60000 win = 105000, and the client and the server
                // must agree on it.
                Assert.Equal(50000 - 5000 + 60000, GameManager.Instance.AccountInfo.NormelorBalance);
                Assert.Equal(50000 - 5000 + 60000, p.Server.AccountNamed("player1").NormelorBalance);
            }
        }

        [Fact]
        public void HistoryListsThePlayersSpinsAndRankTheJackpotsWon()
        {
            using (var p = new Portal())
            {
                var game = Open(p);
                // A win of 4 x 1.000 times the wild's 3, then three 7s: room 1's jackpot and its two spins' hundredths.
                p.Server.NextLuckyWildReels.Enqueue(new[] { 2, 3, 5, 4, 1, 4, 6, 2, 3 });
                p.Server.NextLuckyWildMultipliers.Enqueue(3);
                p.Server.NextLuckyWildReels.Enqueue(new[] { 2, 3, 5, 7, 7, 7, 6, 2, 3 });
                for (int i = 1; i <= 2; i++)
                {
                    game.BtnSpin.onClick.Invoke();
                    // Each round waits for that spin's server record and for the button to unlock,
                    // so the second spin cannot start while the first is still running.
                    Assert.True(Host.RunUntil(() => p.Server.LuckyWildSpins.Count == i && game.BtnSpin.interactable, 60));
                }
                var pages = StatisticManager.Instance;
                game.BtnHistory.onClick.Invoke();
                Assert.True(Host.RunUntil(() => !pages.Loading.activeSelf));
                // History lists the newest spin first: session 2, the jackpot spin with no
                // multiplier shown, then session 1 at 4 × 1000 × 3 = 12.000.
                Assert.Equal("2\n1\n", pages.TxtHistorySession.text);
                // 5.000.020 is the 5.000.000 jackpot plus one hundredth of each of the two 1000
                // bets, that is 2 × 10.
                Assert.Equal("5.000.020\n12.000\n", pages.TxtHistoryWin.text);
                Assert.Equal("\n3x\n", pages.TxtHistoryMultiplier.text);

                game.BtnRank.onClick.Invoke();
                Assert.True(Host.RunUntil(() => !pages.Loading.activeSelf));
                Assert.Equal("player1\n", pages.TxtRankName.text);
                // The rank page lists only the jackpot win, under player1.
                Assert.Equal("5.000.020\n", pages.TxtRankWin.text);
                Assert.DoesNotContain("Exception:", p.Errors.ToString());
            }
        }

        [Fact]
        public void AutoSpinSpinsTheChosenCountDownAndStopEndsIt()
        {
            using (var p = new Portal())
            {
                var game = Open(p);
                game.BtnAuto10.onClick.Invoke();
                Assert.True(Host.RunUntil(() => p.Server.LuckyWildSpins.Count == 2, 60));
                // Ten auto spins minus the two already sent leaves "8", so the counter drops by
                // one per spin.
                Assert.Equal("8", game.TxtAutoTimes.text);

                game.BtnStop.onClick.Invoke();
                // Stop resets the counter at once, but the spin already running still finishes
                // before the button unlocks.
                Assert.Equal("0", game.TxtAutoTimes.text);
                Assert.True(Host.RunUntil(() => game.BtnSpin.interactable, 60));
                Host.Run(200);
                // No further spin reaches the server after Stop, even after 200 more steps.
                Assert.Equal(2, p.Server.LuckyWildSpins.Count);
            }
        }

        [Fact]
        public void AutoSpinEndsOnAJackpotWithoutWildAndShowsItsWin()
        {
            using (var p = new Portal())
            {
                var game = Open(p);
                // Three 7s on the middle row and no wild: room 1's jackpot.
                p.Server.NextLuckyWildReels.Enqueue(new[] { 2, 3, 5, 7, 7, 7, 6, 2, 3 });
                game.BtnAuto10.onClick.Invoke();
                Assert.True(Host.RunUntil(() => p.Server.LuckyWildSpins.Count == 1 && game.BtnSpin.interactable, 60));
                Host.Run(200);
                // The jackpot ends the ten-spin run after its first spin: the counter reads "0"
                // and the stop button is hidden.
                Assert.Equal(1, p.Server.LuckyWildSpins.Count);
                Assert.Equal("0", game.TxtAutoTimes.text);
                Assert.False(game.BtnStop.gameObject.activeSelf);
                // The win shown is the server's PrizeValue for that spin, grouped by
                // Utils.NumberGroup.
                Assert.Equal(Utils.NumberGroup((long)p.Server.LuckyWildSpins[0]["PrizeValue"]), game.TxtWinValue.text);
            }
        }
    }
}
