/*
 * Drives one hand of 13 card images, split into three chi groups of 5, 5 and 3, plus a result
 * badge. GetUi collects the images once in Awake. Each later call takes a 13-entry card list whose
 * positions 0-4, 5-9 and 10-12 map onto the three groups. A call may set sprites at once, start
 * flip coroutines on the shared MauBinhNewManager, or reveal a single chi while dimming the rest.
 * Visibility, tint and sprite are set by separate methods, so callers combine them as needed.
 */
using System.Collections.Generic;
using Assets.Scripts.Model.MauBinh;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.MauBinh
{
    public class MauBinhPlayerCardManager : MonoBehaviour
    {
        private GameObject _chi1;
        private GameObject _chi2;
        private GameObject _chi3;
        /// <summary>
        /// The order of each list is the order card entries are assigned in: Chi1 and Chi3 follow
        /// ascending child names, Chi2 follows descending ones.
        /// </summary>
        private List<Image> _imgCardsChi1;
        private List<Image> _imgCardsChi2;
        private List<Image> _imgCardsChi3;
        private Image _imgResultChi;
        private AnimationControl _animationControl;

        private void Awake()
        {
            GetUi();
        }

        private void GetUi()
        {
            // Child names must match the prefab exactly, since every lookup here and below is by
            // name.
            _chi1 = transform.FindChild("Chi1").gameObject;
            _chi2 = transform.FindChild("Chi2").gameObject;
            _chi3 = transform.FindChild("Chi3").gameObject;
            _animationControl = transform.GetComponent<AnimationControl>();
            _imgResultChi = transform.FindChild("ImgResultChi").GetComponent<Image>();
            _imgCardsChi1 = new List<Image>();
            _imgCardsChi2 = new List<Image>();
            _imgCardsChi3 = new List<Image>();
            for (var i = 0; i < 5; i++)
            {
                // The first child has no suffix, so i = 0 finds "Card" and i = 1 to 4 find "Card
                // (1)" to "Card (4)".
                _imgCardsChi1.Add(
                    _chi1.transform.FindChild("Card" + (i != 0 ? " (" + i + ")" : string.Empty))
                        .GetComponent<Image>());
            }
            // Counts down, so list index 0 is "Card (9)" and index 4 is "Card (5)"; card entry 5
            // therefore lands on "Card (9)".
            for (var i = 9; i > 4; i--)
            {
                _imgCardsChi2.Add(_chi2.transform.FindChild("Card (" + i + ")").GetComponent<Image>());
            }
            // Children "Card (10)" to "Card (12)" give the three images of the last group.
            for (var i = 10; i < 13; i++)
            {
                _imgCardsChi3.Add(_chi3.transform.FindChild("Card (" + i + ")").GetComponent<Image>());
            }
        }

        public void PlayEffectSort()
        {
            _animationControl.Play("Play");
        }

        public void StopEffectSort()
        {
            _animationControl.Stop();
        }

        /// <summary>
        /// Tints all 13 images with HIDECOLOR when isBlear is true and SHOWCOLOR otherwise; only
        /// color changes, not visibility or sprite.
        /// </summary>
        public void BlearAllChi(bool isBlear)
        {
            foreach (var img in _imgCardsChi1)
            {
                img.color = Utils.HexToColor(isBlear
                    ? MauBinhNewManager.HIDECOLOR
                    : MauBinhNewManager.SHOWCOLOR);
            }
            foreach (var img in _imgCardsChi2)
            {
                img.color = Utils.HexToColor(isBlear
                    ? MauBinhNewManager.HIDECOLOR
                    : MauBinhNewManager.SHOWCOLOR);
            }
            foreach (var img in _imgCardsChi3)
            {
                img.color = Utils.HexToColor(isBlear
                    ? MauBinhNewManager.HIDECOLOR
                    : MauBinhNewManager.SHOWCOLOR);
            }
        }

        /// <summary>
        /// Hides the result badge and all 13 images but keeps their sprites, so a later ShowAllChi
        /// shows the previous cards again.
        /// </summary>
        public void HideAllChi()
        {
            _imgResultChi.gameObject.SetActive(false);
            foreach (var img in _imgCardsChi1)
            {
                img.gameObject.SetActive(false);
            }
            foreach (var img in _imgCardsChi2)
            {
                img.gameObject.SetActive(false);
            }
            foreach (var img in _imgCardsChi3)
            {
                img.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Turns on all 13 images but keeps the result badge off; ShowFlipCardSoChi turns the badge
        /// back on when it needs it.
        /// </summary>
        public void ShowAllChi()
        {
            _imgResultChi.gameObject.SetActive(false);
            foreach (var img in _imgCardsChi1)
            {
                img.gameObject.SetActive(true);
            }
            foreach (var img in _imgCardsChi2)
            {
                img.gameObject.SetActive(true);
            }
            foreach (var img in _imgCardsChi3)
            {
                img.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Needs at least 13 cards. The first loop runs 5 times, filling group 1 from entries 0-4
        /// and group 2 from 5-9; the second fills group 3 from 10-12. Each card's OrdinalValue
        /// indexes CardSprites directly.
        /// </summary>
        public void MapHandCard(List<Card> cards)
        {
            ShowAllChi();
            BlearAllChi(false);
            for (var i = 0; i < _imgCardsChi1.Count; i++)
            {
                _imgCardsChi1[i].sprite = BSingleton<MauBinhNewManager>.Instance.CardSprites[cards[i].OrdinalValue];
                _imgCardsChi2[i].sprite = BSingleton<MauBinhNewManager>.Instance.CardSprites[cards[i + 5].OrdinalValue];
            }
            for (var i = 0; i < 3; i++)
            {
                _imgCardsChi3[i].sprite =
                    BSingleton<MauBinhNewManager>.Instance.CardSprites[cards[i + 10].OrdinalValue];
            }
        }

        /// <summary>
        /// Same mapping as the Card overload, but each int is already the CardSprites index; for
        /// example cardOrd[7] sets the third image of group 2, which is "Card (7)".
        /// </summary>
        public void MapHandCard(List<int> cardOrd)
        {
            ShowAllChi();
            BlearAllChi(false);
            for (var i = 0; i < _imgCardsChi1.Count; i++)
            {
                _imgCardsChi1[i].sprite = BSingleton<MauBinhNewManager>.Instance.CardSprites[cardOrd[i]];
                _imgCardsChi2[i].sprite = BSingleton<MauBinhNewManager>.Instance.CardSprites[cardOrd[i + 5]];
            }
            for (var i = 0; i < 3; i++)
            {
                _imgCardsChi3[i].sprite = BSingleton<MauBinhNewManager>.Instance.CardSprites[cardOrd[i + 10]];
            }
        }

        /// <summary>
        /// Starts one FlipCard coroutine per image, 13 in all, running side by side on this
        /// component. Making the images visible and untinted first means the flips can be seen.
        /// </summary>
        public void ShowFlipCard(List<Card> cards)
        {
            ShowAllChi();
            BlearAllChi(false);
            for (var i = 0; i < _imgCardsChi1.Count; i++)
            {
                StartCoroutine(BSingleton<MauBinhNewManager>.Instance.FlipCard(_imgCardsChi1[i], cards[i]));
                StartCoroutine(BSingleton<MauBinhNewManager>.Instance.FlipCard(_imgCardsChi2[i], cards[i + 5]));
            }
            for (var i = 0; i < 3; i++)
            {
                StartCoroutine(BSingleton<MauBinhNewManager>.Instance.FlipCard(_imgCardsChi3[i], cards[i + 10]));
            }
        }

        /// <summary>
        /// Reveals one chi: everything is tinted dim, then only the chosen group is flipped and set
        /// back to SHOWCOLOR. chi 0, 1 and 2 use card entries 0-4, 5-9 and 10-12. For chi 3 or
        /// above no case matches, so all cards stay dim and the badge stays hidden.
        /// </summary>
        public void ShowFlipCardSoChi(int chi, List<Card> cards, MauBinhResult result)
        {
            ShowAllChi();
            _imgResultChi.gameObject.SetActive(chi < 3);
            _imgResultChi.sprite = BSingleton<MauBinhNewManager>.Instance.ConvertSpriteRank(result.ResultName);
            // SetNativeSize must come before the position line so that sizeDelta reflects the new
            // sprite's height.
            _imgResultChi.SetNativeSize();
            // Places the badge with its top edge at y = -112: for a native height of 40 the centre
            // goes to -112 - 20 = -132.
            _imgResultChi.transform.localPosition = new Vector3(0,
                -112 - _imgResultChi.rectTransform.sizeDelta.y/2,
                0);
            // Must run before the switch, because the switch restores SHOWCOLOR on the chosen
            // group and a later tint would undo that.
            BlearAllChi(true);
            switch (chi)
            {
                case 0:
                    for (var i = 0; i < _imgCardsChi1.Count; i++)
                    {
                        StartCoroutine(
                            BSingleton<MauBinhNewManager>.Instance.FlipCard(_imgCardsChi1[i], cards[i]));
                        _imgCardsChi1[i].color = Utils.HexToColor(MauBinhNewManager.SHOWCOLOR);
                    }
                    break;
                case 1:
                    for (var i = 0; i < _imgCardsChi2.Count; i++)
                    {
                        StartCoroutine(
                            BSingleton<MauBinhNewManager>.Instance.FlipCard(_imgCardsChi2[i], cards[i + 5]));
                        _imgCardsChi2[i].color = Utils.HexToColor(MauBinhNewManager.SHOWCOLOR);
                    }
                    break;
                case 2:
                    for (var i = 0; i < 3; i++)
                    {
                        StartCoroutine(
                            BSingleton<MauBinhNewManager>.Instance.FlipCard(_imgCardsChi3[i], cards[i + 10]));
                        _imgCardsChi3[i].color = Utils.HexToColor(MauBinhNewManager.SHOWCOLOR);
                    }
                    break;
            }
        }

        /// <summary>
        /// Swaps every sprite to the face-down CardHide sprite without touching visibility or tint;
        /// MauBinhPlayerManager.ShowCardHide calls ShowAllChi and BlearAllChi around it.
        /// </summary>
        public void ShowCardHide()
        {
            _imgResultChi.gameObject.SetActive(false);
            foreach (var img in _imgCardsChi1)
            {
                img.sprite = BSingleton<MauBinhNewManager>.Instance.CardHide;
            }
            foreach (var img in _imgCardsChi2)
            {
                img.sprite = BSingleton<MauBinhNewManager>.Instance.CardHide;
            }
            foreach (var img in _imgCardsChi3)
            {
                img.sprite = BSingleton<MauBinhNewManager>.Instance.CardHide;
            }
        }
    }
}
