/*
 * Drives lobby panels that the tests wire up by hand: the jackpot list, game selection, bank
 * top-up with a captcha, and avatar changes. Each panel is built under an inactive root and only
 * activated once every serialized field is set, so its startup code sees a complete object.
 * Expected values come straight from the Portal's server data, such as SlotJackpots, CaptchaText
 * and LastPaymentUrl, and not from fixed numbers. A test may also read a private field of
 * Connector by reflection to answer the captcha it was just given.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class LobbyTests
    {
        /// <summary>
        /// Builds a jackpot list holding entries for games 11 to 14 and three room buttons, and
        /// returns the entries through the out parameter so the tests can read their texts and
        /// sibling order.
        /// </summary>
        static JackpotListManager JackpotList(out List<JackpotListEntry> entries)
        {
            var root = new GameObject("ListJackpot");
            // Kept inactive while the fields are filled, so the list manager does not start with
            // an empty ListEntry or missing buttons.
            root.SetActive(false);
            var list = root.AddComponent<JackpotListManager>();
            list.ListEntry = new List<JackpotListEntry>();
            foreach (var id in new[] { 11, 12, 13, 14 })
            {
                var entry = FirstScene.Panel("Game" + id, root, true).AddComponent<JackpotListEntry>();
                entry.GameId = id;
                // TextNumberHelper goes on the same object as the TxtJackpot Text, which is the
                // text the tests read back.
                FirstScene.Child<Text>(entry.gameObject, "TxtJackpot").gameObject.AddComponent<TextNumberHelper>();
                list.ListEntry.Add(entry);
            }
            list.BtnRoom1 = FirstScene.Child<Button>(root, "BtnRoom1");
            list.BtnRoom2 = FirstScene.Child<Button>(root, "BtnRoom2");
            list.BtnRoom3 = FirstScene.Child<Button>(root, "BtnRoom3");
            entries = list.ListEntry;
            root.SetActive(true);
            return list;
        }

        static int[] Shown(List<JackpotListEntry> entries)
        {
            // Gives the game ids in on-screen order, taken from the sibling index, since ListEntry
            // itself keeps the order 11, 12, 13, 14.
            return entries.OrderBy(e => e.transform.GetSiblingIndex()).Select(e => e.GameId).ToArray();
        }

        static int[] ServerOrder(Portal p, int room)
        {
            // The order the list should show for a room: that room's games sorted by jackpot fund
            // from largest to smallest.
            return p.Server.SlotJackpots.Where(j => j.RoomID == room).OrderByDescending(j => j.JackpotFund).Select(j => j.GameID).ToArray();
        }

        [Fact]
        public void JackpotListFillsFromTheServerAndFollowsTheRoom()
        {
            using (var p = new Portal())
            {
                var list = JackpotList(out var entries);
                Assert.True(Host.RunUntil(() => entries.All(e => e.transform.Find("TxtJackpot").GetComponent<Text>().text != string.Empty)));
                // With no choice made, the list shows room 3 and its button is locked as the
                // current room.
                Assert.Equal(ServerOrder(p, 3), Shown(entries));
                Assert.False(list.BtnRoom3.interactable);

                list.BtnRoom1.onClick.Invoke();
                Assert.True(Host.RunUntil(() => Shown(entries).SequenceEqual(ServerOrder(p, 1))));
                // Guards the room 1 check above: if the two rooms sorted the same way, the reorder
                // would prove nothing.
                Assert.NotEqual(ServerOrder(p, 1), ServerOrder(p, 3));
                list.enabled = false;
                var game11 = p.Server.SlotJackpots.First(j => j.GameID == 11 && j.RoomID == 1);
                // entries[0] is still the game 11 entry, because only sibling order changes, so
                // its text must equal room 1's game 11 fund grouped by Utils.NumberGroup.
                Assert.True(Host.RunUntil(() => entries[0].transform.Find("TxtJackpot").GetComponent<Text>().text == Utils.NumberGroup(game11.JackpotFund)));
            }
        }

        [Fact]
        public void ChoosingAGameSetsItAndLoadsItsScene()
        {
            using (var p = new Portal())
            {
                p.Scene.Menu.ChooseGame(GameManager.EGame.POKER);
                Assert.Equal(GameManager.EGame.POKER, GameManager.Instance.CurGame);
                // The chat channel is named after EGame.Poker, and the loaded scene is that name
                // plus "Scene", which gives "PokerScene".
                Assert.Equal(GameManager.EGame.Poker.ToString(), GameManager.Instance.ChatChannelCurGame);
                Assert.Equal(GameManager.EUserState.NotChooseRoom, GameManager.Instance.UserState);
                Assert.IsType<Assets.Scripts.Server.PokerHub>(GameManager.Instance.CurGameHub);
                Assert.Equal(GameManager.EGame.Poker + "Scene", SceneManager.GetActiveScene().name);
            }
        }

        /// <summary>
        /// Builds a BankTopup under an inactive root, with separate ShowListObject containers for
        /// banks and amounts plus the captcha, top-up, close and notify controls, and hands back
        /// both lists.
        /// </summary>
        static BankTopup BankPanel(out ShowListObject banks, out ShowListObject amounts)
        {
            var root = new GameObject("BankTopup");
            root.SetActive(false);
            var bank = root.AddComponent<BankTopup>();
            bank.ListBankType = FirstScene.Panel("Banks", root, true).AddComponent<ShowListObject>();
            bank.ListAmount = FirstScene.Panel("Amounts", root, true).AddComponent<ShowListObject>();
            bank.inputCaptcha = FirstScene.Child<InputField>(root, "Captcha");
            bank.imgRaw = FirstScene.Child<RawImage>(root, "ImgCaptcha");
            bank.btnResetCaptcha = FirstScene.Child<Button>(root, "BtnCaptcha");
            bank.btnNap = FirstScene.Child<Button>(root, "BtnNap");
            bank.btnClose = FirstScene.Child<Button>(root, "BtnClose");
            bank.txtNotify = FirstScene.Child<Text>(root, "TxtNotify");
            banks = bank.ListBankType;
            amounts = bank.ListAmount;
            root.SetActive(true);
            return bank;
        }

        static string CaptchaKey()
        {
            // Reads Connector's private _captcha value, which the server's CaptchaText turns into
            // the answer for the captcha currently shown.
            return (string)typeof(Assets.Scripts.Server.Connector).GetField("_captcha", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(GameManager.Instance.Connector);
        }

        static void Choose(ShowListObject list, string name)
        {
            // Clicks the Button on the list child with the given name, so a bank or amount is
            // chosen by its label.
            list.transform.Find(name).GetComponent<Button>().onClick.Invoke();
        }

        [Fact]
        public void BankTopupWithoutAmountIsRefusedAndAValidOneOpensThePaymentPage()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                var bank = BankPanel(out var banks, out var amounts);
                Assert.True(Host.RunUntil(() => banks.transform.childCount == 3 && bank.imgRaw.texture != null));
                // Three banks and nine amounts are expected once the lists load and a captcha
                // image has arrived.
                Assert.Equal(9, amounts.transform.childCount);

                Choose(banks, "Techcombank");
                // A bank and a correct captcha but no amount, so the refusal can only come from
                // the amount check; no payment URL is made and nothing is opened.
                bank.inputCaptcha.text = p.Server.CaptchaText(CaptchaKey());
                bank.btnNap.onClick.Invoke();
                Assert.True(Host.RunUntil(() => bank.txtNotify.text != string.Empty));
                Assert.Equal("Số tiền không hợp lệ", bank.txtNotify.text);
                Assert.Null(p.Server.LastPaymentUrl);
                Assert.Null(Application.lastOpenedURL);

                var old = bank.imgRaw.texture;
                bank.btnResetCaptcha.onClick.Invoke();
                // A fresh captcha is requested before the second try, and the test waits for a
                // different texture, so the answer fetched next matches the new key.
                Assert.True(Host.RunUntil(() => bank.imgRaw.texture != old));
                Choose(amounts, "100.000 VNĐ");
                bank.inputCaptcha.text = p.Server.CaptchaText(CaptchaKey());
                bank.btnNap.onClick.Invoke();
                Assert.True(Host.RunUntil(() => p.Server.LastPaymentUrl != null && Application.lastOpenedURL == p.Server.LastPaymentUrl));
                // The "100.000 VNĐ" label becomes amount=100000, and Techcombank is sent as TCB.
                Assert.Contains("bank=TCB&amount=100000", Application.lastOpenedURL);
            }
        }

        [Fact]
        public void AvatarChangeReachesTheServerAndTheProfile()
        {
            using (var p = new Portal())
            {
                p.Login("player1", "123456");
                // Five sprites but only four avatar buttons, so avatar index 4 is reachable only
                // after paging forward.
                for (int i = 0; i < 5; i++) GameManager.Instance.AvatarSprites.Add(new Sprite { name = "avatar" + i });
                var profile = new GameObject("PanelProfile").AddComponent<PanelProfile>();
                profile.imgAvatar = FirstScene.Child<Image>(profile.gameObject, "ImgAvatar");

                var root = new GameObject("PanelAvatar");
                root.SetActive(false);
                var change = root.AddComponent<ChangeAvatar>();
                for (int i = 0; i < 4; i++)
                {
                    var button = FirstScene.Child<Button>(root, "Avatar" + i);
                    button.targetGraphic = button.gameObject.AddComponent<Image>();
                    change.lsAvatar.Add(button);
                }
                change.btnBack = FirstScene.Child<Button>(root, "BtnBack");
                change.btnFollow = FirstScene.Child<Button>(root, "BtnNext");
                change.btnChange = FirstScene.Child<Button>(root, "BtnChange");
                change.ImgForcusAvatar = FirstScene.Child<Image>(root, "Focus");
                change.panelHoso = FirstScene.Panel("PanelHoso", profile.gameObject, false);
                change.notify = FirstScene.Child<Text>(root, "Notify");
                root.SetActive(true);
                Host.Run(2);

                var before = p.AccountInfo;
                // One Next with four buttons per page makes the first button pick avatar 4, which
                // the server, the account and the profile image must all show.
                change.btnFollow.onClick.Invoke();
                change.lsAvatar[0].onClick.Invoke();
                change.btnChange.onClick.Invoke();
                // p.AccountInfo counts account-info loads, so a rise over the value before the
                // change shows the account was fetched again after saving.
                Assert.True(Host.RunUntil(() => p.AccountInfo > before));
                Assert.Equal(4, p.Server.SentAvatar("player1"));
                Assert.Equal(4, GameManager.Instance.AccountInfo.AvatarID);
                Assert.Same(GameManager.Instance.AvatarSprites[4], profile.imgAvatar.sprite);
                // A successful change closes the avatar panel.
                Assert.False(root.activeSelf);
            }
        }
    }
}
