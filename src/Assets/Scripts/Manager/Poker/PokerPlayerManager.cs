/*
 * Drives the display of one seat at a poker table. Init clears the seat to an empty state and
 * SetPlayerInfo fills it. ShowAction, Refund and the chip coroutines then keep Chip, BetInRound
 * and the shared PokerManager.CurrentPot in step as each action arrives. Chip is the displayed
 * balance, and BetInRound is the amount in front of the seat, which MoveChipToPot animates into
 * the pot and then zeroes. Card, timer, dealer, win/lose and chat visuals are passed to child
 * components or run as coroutines on this MonoBehaviour, and FlyPrize relies on the origin that
 * Awake caches.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Manager.CommonCardGame;
using Assets.Scripts.Model.Poker;
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;

namespace Assets.Scripts.Manager.Poker
{
    public class PokerPlayerManager : MonoBehaviour
    {
        /// <summary>
        /// Init sets this to 0 when the seat is cleared, and SetPlayerInfo assigns the seated
        /// player's id.
        /// </summary>
        public long AccountId;

        /// <summary>
        /// UpdateCoin sets this and its text together, while ShowAction subtracts each action's
        /// amount before redisplaying it.
        /// </summary>
        [HideInInspector] public long Chip;
        [HideInInspector] public long BetInRound; // Tiền cược trong vòng
        /// <summary>
        /// Set only by an AllIn action and cleared only by Init.
        /// </summary>
        [HideInInspector] public bool IsAllin;
        /// <summary>
        /// Picks the value passed to IeMoveChipOne in both chip coroutines: 1 for this client's own
        /// seat and 1.25 for other seats.
        /// </summary>
        [HideInInspector] public bool IsMyPlayer;
        /// <summary>
        /// MoveChipToPot parents this under the seat only while the animation runs, then returns it
        /// to the seat's parent.
        /// </summary>
        public GameObject ChipPot;
        public Image ImgAvatar;
        public Image ImgLeaveRoom;
        public Image ImgDealer;
        public GameObject BgInfo;
        public GameObject RotationEffect;
        public GameObject EmptyPlayer;
        public Text TxtUsername;
        public Text TxtCoin;
        public Text TxtCoinFly;
        public Text TxtRaise;
        public CardGameTimer PlayerTimer;
        public AnimationControl EffectController;
        public CardGameChip PlayerChip;
        public PokerCardPlayer PlayerCard;

        public Image ChatBg;
        public Text TxtChatMessage;
        public Image ChatEmotion;

        /// <summary>
        /// Kept so that a new message or emotion stops the running fade instead of overlapping it.
        /// </summary>
        private Coroutine _coShowMessage;
        private Coroutine _coShowEmotion;
        /// <summary>
        /// FlyPrize targets 50 units above this cached point rather than the text's current
        /// position.
        /// </summary>
        private Vector3 _prizeAxis;

        private void Awake()
        {
            _prizeAxis = TxtCoinFly.transform.localPosition;
        }

        /// <summary>
        /// Hides everything and dims nothing, but leaves Chip, BetInRound and IsMyPlayer untouched.
        /// </summary>
        public void Init()
        {
            AccountId = 0;
            IsAllin = false;
            EmptyPlayer.SetActive(true);
            ImgAvatar.gameObject.SetActive(false);
            BgInfo.SetActive(false);
            PlayerTimer.gameObject.SetActive(false);
            PlayerChip.gameObject.SetActive(false);
            PlayerCard.gameObject.SetActive(false);
            TxtCoinFly.gameObject.SetActive(false);
            HideEffect();
            BlearPlayer(false);
            PlayerCard.BlearCard(false);
            ImgLeaveRoom.gameObject.SetActive(false);
            ImgDealer.gameObject.SetActive(false);
            // NORMELOR balances are shown in yellow and all other money types in white. The check runs
            // on every Init because the session money type can differ between tables.
            TxtCoin.color = BSingleton<PokerManager>.Instance.Session.MoneyType != MoneyType.NORMELOR
                ? Utils.HexToColor("FFFFFFFF")
                : Utils.HexToColor("FFF200FF");
            // The floating win/loss text follows the same colour rule as the balance.
            TxtCoinFly.color = BSingleton<PokerManager>.Instance.Session.MoneyType != MoneyType.NORMELOR
                ? Utils.HexToColor("FFFFFFFF")
                : Utils.HexToColor("FFF200FF");
        }

        /// <summary>
        /// Every call adds betInRound to the shared CurrentPot. For example, seating a player who
        /// already has 200 bet raises the pot by 200.
        /// </summary>
        public void SetPlayerInfo(long accountId, string username, long coin, int avatar, bool isDealer, bool isMyPlayer,
            long betInRound)
        {
            AccountId = accountId;
            IsMyPlayer = isMyPlayer;
            UpdateCoin(coin);
            BetInRound = betInRound;
            PlayerChip.Show(betInRound);
            BSingleton<PokerManager>.Instance.CurrentPot += betInRound;
            ShowDealer(isDealer);
            BgInfo.SetActive(true);
            ImgAvatar.gameObject.SetActive(true);
            EmptyPlayer.SetActive(false);
            TxtUsername.text = username;
            // Out-of-range indexes fall back to the first sprite. With 10 sprites, an avatar of 12
            // shows sprite 0.
            ImgAvatar.sprite = avatar >= BDontDestroySingleton<GameManager>.Instance.AvatarSprites.Count
                ? BDontDestroySingleton<GameManager>.Instance.AvatarSprites[0]
                : BDontDestroySingleton<GameManager>.Instance.AvatarSprites[avatar];
        }

        public void UpdateCoin(long coinValue)
        {
            Chip = coinValue;
            TxtCoin.text = Utils.NumberGroup(coinValue);
        }

        /// <summary>
        /// Takes back part of the current bet. With BetInRound 500 and amount 200, the stack shows
        /// 300 and "+200" flies. The balance is set to the absolute chips value given, not
        /// incremented. The animation then runs from the chip stack back toward the seat.
        /// </summary>
        public void Refund(long amount, long chips)
        {
            BetInRound -= amount;
            FlyPrize(amount);
            UpdateCoin(chips);
            PlayerChip.Show(BetInRound);
            StartCoroutine(BSingleton<PokerManager>.Instance.IeMoveChip(transform,
                PlayerChip.transform.localPosition,
                new Vector3(0f, -10f), 0.5f, 12));
        }

        /// <summary>
        /// The amount is added to the pot and taken from Chip before the switch. For example, with
        /// Chip 1000 and a call of 300, Chip becomes 700 and "-300" flies. Actions not listed in
        /// the switch get only this bookkeeping.
        /// </summary>
        public void ShowAction(PokerRoundDetail roundDetail)
        {
            BSingleton<PokerManager>.Instance.CurrentPot += roundDetail.Amount;
            Chip -= roundDetail.Amount;
            // Zero-amount actions such as a check produce no floating text.
            if (roundDetail.Amount > 0)
            {
                FlyPrize(-roundDetail.Amount);
            }

            UpdateCoin(Chip);
            // Assigned rather than added, because the detail carries the running total for the
            // round while Amount is only this action's increment.
            BetInRound = roundDetail.BetInRound;
            switch (roundDetail.Action)
            {
                case PokerActions.Bet:
                    StartCoroutine(MoveChipToBet(roundDetail.Amount, roundDetail.BetInRound));
                    TxtRaise.text = "CƯỢC";
                    EffectController.Play("RaiseEffect");
                    break;
                case PokerActions.Raise:
                    StartCoroutine(MoveChipToBet(roundDetail.Amount, roundDetail.BetInRound));
                    TxtRaise.text = "TĂNG CƯỢC";
                    EffectController.Play("RaiseEffect");
                    break;
                case PokerActions.Call:
                    StartCoroutine(MoveChipToBet(roundDetail.Amount, roundDetail.BetInRound));
                    EffectController.Play("CallEffect");
                    break;
                case PokerActions.Check:
                    EffectController.Play("CheckEffect");
                    break;
                case PokerActions.AllIn:
                    StartCoroutine(MoveChipToBet(roundDetail.Amount, roundDetail.BetInRound));
                    EffectController.Play("AllInEffect");
                    IsAllin = true;
                    break;
                case PokerActions.Fold:
                    EffectController.Play("FoldEffect");
                    // A folded seat stays dimmed until BlearPlayer(false) is called by Init,
                    // ShowLose or ShowWin.
                    BlearPlayer(true);
                    break;
            }
        }

        public void RemoveOtherPlayerCard(int pos)
        {
            StartCoroutine(PlayerCard.RemoveCard(pos));
        }

        public void ShowOtherPlayerCard()
        {
            PlayerCard.Init(true);
        }

        /// <summary>
        /// Does nothing when fewer than two cards are given or when the first card's OrdinalValue
        /// is -1.
        /// </summary>
        public void FlipCard(List<Card> cards)
        {
            if (cards.Count < 2 || cards[0].OrdinalValue == -1) return;
            StartCoroutine(PlayerCard.FlipCards(cards));
        }

        public void ShowCard(List<Card> cards)
        {
            PlayerCard.ShowCard(cards);
        }

        public void ShowCardResult(List<int> myCardsBest)
        {
            PlayerCard.ShowCardResult(myCardsBest);
        }

        /// <summary>
        /// The stack is updated to the new total only after the flying chip lands.
        /// </summary>
        public IEnumerator MoveChipToBet(long amount, long totalChip)
        {
            yield return StartCoroutine(BSingleton<PokerManager>.Instance.IeMoveChipOne(transform,
                amount, new Vector3(0f, -10f), PlayerChip.transform.localPosition, !IsMyPlayer ? 1.25f : 1f, 0.5f));
            PlayerChip.Show(totalChip);
        }

        /// <summary>
        /// BetInRound is read as the animated amount, so it is zeroed only after the animation
        /// finishes.
        /// </summary>
        public IEnumerator MoveChipToPot()
        {
            PlayerChip.gameObject.SetActive(false);
            // Parenting under the seat means ChipPot's localPosition is read relative to this seat
            // while the animation uses it.
            ChipPot.transform.SetParent(transform);
            yield return StartCoroutine(BSingleton<PokerManager>.Instance.IeMoveChipOne(transform,
                BetInRound, PlayerChip.transform.localPosition, ChipPot.transform.localPosition,
                !IsMyPlayer ? 1.25f : 1f, 0.5f));
            ChipPot.transform.SetParent(transform.parent);
            BetInRound = 0;
        }

        public void ShowTimer(int timer)
        {
            PlayerTimer.Show(timer);
        }

        public void HideTimer()
        {
            PlayerTimer.gameObject.SetActive(false);
        }

        public void ShowLeaveRoom(bool isLeave)
        {
            ImgLeaveRoom.gameObject.SetActive(isLeave);
        }

        public void ShowDealer(bool isDealer)
        {
            ImgDealer.gameObject.SetActive(isDealer);
        }

        public void HideEffect()
        {
            EffectController.Stop();
            RotationEffect.SetActive(false);
        }

        /// <summary>
        /// A prize of 0 is ignored. Negative values are shown as "-" plus the grouped magnitude, so
        /// -300 is shown as "-300" using NumberGroup(300). Positive values get a "+" prefix.
        /// </summary>
        public void FlyPrize(long prize)
        {
            if (prize == 0) return;
            TxtCoinFly.gameObject.SetActive(true);
            TxtCoinFly.text = prize <= 0
                ? "-" + Utils.NumberGroup(-prize)
                : "+" + Utils.NumberGroup(prize);
            StartCoroutine(Utils.MoveNHide(TxtCoinFly.rectTransform,
                new Vector3(_prizeAxis.x, _prizeAxis.y + 50f, _prizeAxis.z),
                1.0F));
        }

        /// <summary>
        /// The seat itself returns to full opacity, and only the cards are dimmed.
        /// </summary>
        public void ShowLose()
        {
            HideEffect();
            BlearPlayer(false);
            PlayerCard.BlearCard(true);
        }

        public void ShowWin(long winValue)
        {
            HideEffect();
            BlearPlayer(false);
            FlyPrize(winValue);
            EffectController.Play("WinEff");
            RotationEffect.SetActive(true);
        }

        /// <summary>
        /// Dims the avatar, info background, name and balance to 0.4 alpha, or restores them to 1.
        /// Chat elements are not affected.
        /// </summary>
        public void BlearPlayer(bool isBlear)
        {
            Utils.SetAlpha(ImgAvatar, !isBlear ? 1f : 0.4f);
            Utils.SetAlpha(BgInfo.GetComponent<Image>(), !isBlear ? 1f : 0.4f);
            Utils.SetAlpha(TxtUsername, !isBlear ? 1f : 0.4f);
            Utils.SetAlpha(TxtCoin, !isBlear ? 1f : 0.4f);
        }

        /// <summary>
        /// The bubble is shown before the coroutine starts, and any earlier fade is stopped first.
        /// </summary>
        public void ShowMessage(string message, float timer)
        {
            ChatBg.gameObject.SetActive(true);
            if (_coShowMessage != null) StopCoroutine(_coShowMessage);
            _coShowMessage = StartCoroutine(IeShowMessage(message, timer));
        }

        /// <summary>
        /// The duration is split into a quarter fading in, half holding and a quarter fading out.
        /// With a timer of 4 that is 1 s, 2 s and 1 s. The text fades are not awaited and run
        /// alongside the background fades.
        /// </summary>
        public IEnumerator IeShowMessage(string message, float timer)
        {
            TxtChatMessage.text = message;
            StartCoroutine(Utils.FadeIn(TxtChatMessage, timer / 4));
            yield return StartCoroutine(Utils.FadeIn(ChatBg, timer / 4));
            yield return new WaitForSeconds(timer / 2);
            StartCoroutine(Utils.FadeOut(TxtChatMessage, timer / 4));
            yield return StartCoroutine(Utils.FadeOut(ChatBg, timer / 4));
            ChatBg.gameObject.SetActive(false);
        }

        public void ShowEmotion(string message, float timer)
        {
            ChatEmotion.gameObject.SetActive(true);
            if (_coShowEmotion != null) StopCoroutine(_coShowEmotion);
            _coShowEmotion = StartCoroutine(IeShowEmotion(message, timer));
        }

        /// <summary>
        /// The sprite is loaded by name from Resources, then uses the same quarter, half, quarter
        /// timing as chat messages.
        /// </summary>
        public IEnumerator IeShowEmotion(string emoName, float timer)
        {
            ChatEmotion.sprite = Resources.Load<Sprite>("Textures/ChatInGame/emotion/" + emoName);
            yield return StartCoroutine(Utils.FadeIn(ChatEmotion, timer / 4));
            yield return new WaitForSeconds(timer / 2);
            yield return StartCoroutine(Utils.FadeOut(ChatEmotion, timer / 4));
            ChatEmotion.gameObject.SetActive(false);
        }

        /// <summary>
        /// Hides both elements at once, without stopping a fade that is still running.
        /// </summary>
        public void HideChat()
        {
            ChatBg.gameObject.SetActive(false);
            ChatEmotion.gameObject.SetActive(false);
        }
    }
}
