/*
 * Runs a treasure-chest prize reveal. Show spawns a pooled coin effect, resets every chest and
 * fills each chest's value for the current room through SetListValue. Update then moves a
 * highlight between chests, one step every timeFerTurn seconds, for numberTurnChange random steps,
 * and lands on the won chest (numEndTreasure). It then calls ShowResult and applies the new gem
 * balance. The stepping counters, the per-chest values and the winning index are fields shared by
 * these methods, so Show must run before Update has anything to animate. Reset and CloseEffect
 * return the effect to the pool and hide the panel.
 */
using DG.Tweening;
using Lean;
using System.Collections;
using System.Collections.Generic;
using Kyub.Performance;
using UnityEngine;
using UnityEngine.UI;

namespace BanCa
{
    public class EffectTreasure : MonoBehaviour
    {
        public TweenPathPosition tweenMermaid;
        public TweenPathPosition tweenOctopus;
        public LeanLocalizedText textFinish;
        public Transform lightTreasure;
        public List<Image> listTreasureImg;
        public List<Text> listValueTreasureText;
        public ParticleSystem coinParticle;
        /// <summary>
        /// Index of the chest currently lit; each random step picks an index different from this
        /// one.
        /// </summary>
        private int numRandom; // Số hiển thị ban đầu
        private int numTurn; // Số vòng xoay
        /// <summary>
        /// Fraction of the current step elapsed, from 0 up to 1; a step fires once it reaches 1.
        /// </summary>
        private float progress; // T???thời gian chuyển đổi
        public float timeFerTurn = 0.5f; // Thời gian mỗi lần thay đổi ???ô         
        /// <summary>
        /// Number of random steps before the final landing step, so the highlight moves
        /// numberTurnChange + 1 times in all.
        /// </summary>
        public int numberTurnChange = 6; // Số vòng xoay
        /// <summary>
        /// Value per chest, using the same index as listTreasureImg and listValueTreasureText; a
        /// value of 0 or less draws the lose sprite.
        /// </summary>
        private long[] listValue = new long[4];
        public Sprite imgTreasureOpen;
        public Sprite imgTreasureClose;
        public Sprite imgTreasureLose;
        public Button closeBtn;
        bool isShowEffectTreasure;
        /// <summary>
        /// Slot index of the won prize, written by SetListValue; it stays 0 when no listed prize
        /// matches prizeId.
        /// </summary>
        int numEndTreasure;
        bool isRundomLight;
        /// <summary>
        /// valueWin and newBalance hold Show's arguments until Update finishes the animation and
        /// applies them.
        /// </summary>
        long valueWin;
        long newBalance;
        /// <summary>
        /// Gives matching prizes consecutive slots in ListPrizes order and records the won prize's
        /// slot. For example, room prizes valued 0, 100, 500 and 1000, won prizeId on the third
        /// with prizeValue 600, give slot texts "", 100, 600 and 1000, with numEndTreasure = 2.
        /// </summary>
        public void SetListValue(int prizeId, long prizeValue)
        {
            var index = 0;
            numEndTreasure = 0;
            List<long> listPrize = new List<long>();
            for (int i = 0; i < FishHunterApiConfig.Instance.gameData.ListPrizes.Count; i++)
            {
                // Stops filling once every text slot is used; prizes for other rooms take no slot.
                if (index < listValueTreasureText.Count
                    && FishHunterApiConfig.Instance.gameData.ListPrizes[i].RoomID == (AppUtils.ConvertNumberRoomNormal(
                        GameLogic.instance.roomProperty.multiBaseMoney) + 1)) //des_up_of_treasure: FishHunterApiConfig.Instance.gameData.ListPrizes có phần tử thứ 0 là của room thủy thủ, do đó phải +1. 
                {
                    if (FishHunterApiConfig.Instance.gameData.ListPrizes[i].PrizeID == prizeId)
                    {
                        numEndTreasure = index;
                    }
                    // Zero-value prizes get an empty label at font size 40, and ShowResult later
                    // draws them as lose chests.
                    if (FishHunterApiConfig.Instance.gameData.ListPrizes[i].PrizeValue == 0)
                    {
                        listValueTreasureText[index].fontSize = 40;
                        listValueTreasureText[index].text = string.Empty;
                        listValue[index] = FishHunterApiConfig.Instance.gameData.ListPrizes[i].PrizeValue;
                        index++;
                    }
                    else
                    {
                        // When the won amount differs from the configured one, the slot shows and
                        // stores the amount passed in, so the revealed chest matches what was
                        // credited.
                        if (FishHunterApiConfig.Instance.gameData.ListPrizes[i].PrizeID == prizeId
                            && FishHunterApiConfig.Instance.gameData.ListPrizes[i].PrizeValue != prizeValue)
                        {
                            listValueTreasureText[index].transform.localScale = Vector3.one;
                            listValueTreasureText[index].text = AppUtils.formatMoney4(prizeValue); // prize đại diện cho Gem và prizeValue đại diện cho số lượng
                            listValue[index] = prizeValue;
                        }
                        else
                        {
                            listValueTreasureText[index].transform.localScale = Vector3.one;
                            listValueTreasureText[index].text = AppUtils.formatMoney4(FishHunterApiConfig.Instance.gameData.ListPrizes[i].PrizeValue); // prize đại diện cho Gem và prizeValue đại diện cho số lượng
                            listValue[index] = FishHunterApiConfig.Instance.gameData.ListPrizes[i].PrizeValue;
                        }
                        index++;
                    }
                }
            }
        }
        /// <summary>
        /// Starts the reveal. isRundomLight hands control to Update, which runs the animation frame
        /// by frame.
        /// </summary>
        public void Show(int prizeId, long prizeValue, long balance)
        {
            gameObject.SetActive(true);
            isShowEffectTreasure = true;

            if (coinParticle != null)
            {
                // The particle is a child of the spawned prefab, so its parent is what goes back
                // to the pool.
                ObjectPool.Recycle(coinParticle.gameObject.transform.parent);
            }
            var particle = ObjectPool.Spawn(PrefabsControl.Instance.coinTreasure, InGameUI.instance.effectManager.
                coinTreasureParent.transform, new Vector3(0,0,0));
            coinParticle = particle.GetComponentInChildren<ParticleSystem>();
            // Must run after coinParticle is assigned, because StartClearEffect stops that
            // particle.
            StartClearEffect();
            SetListValue(prizeId, prizeValue);           

            // The highlight starts on the first chest before any step fires.
            lightTreasure.position = listTreasureImg[0].transform.position;
            newBalance = balance;
            valueWin = prizeValue;
            isRundomLight = true;
            AudioManager.getInst().PlayDialTreasureAudio();

            if (ScreenManager.getInst().isShowPopup)
            {
                ScreenManager.getInst().HideConfirmPopup();
            }
        }

        private void Update()
        {
            if(isRundomLight)
            {
                // Runs while numTurn is 0 through numberTurnChange. With the defaults 6 and 0.5 s,
                // that is 7 steps over about 3.5 seconds.
                if (numTurn < numberTurnChange + 1)
                {
                    // Dividing by timeFerTurn turns frame time into step progress. At 60 fps and
                    // 0.5 s, each frame adds about 0.033, so a step fires after about 30 frames.
                    progress += Time.deltaTime / timeFerTurn;
                    if (progress >= 1f)
                    {
                        // The last step always lands on the won chest, so the animation ends on
                        // the server's result.
                        if (numTurn == numberTurnChange)
                        {
                            numRandom = numEndTreasure;
                        }
                        else
                        {
                            //Tạo số ngẫu nhiên mà không trùng với số trước đó
                            var nextRandom = Random.Range(0, listTreasureImg.Count);
                            // Re-rolls until a different chest comes up, so the highlight visibly
                            // moves each step. This needs at least two chests in listTreasureImg.
                            while(nextRandom == numRandom)
                            {
                                nextRandom = Random.Range(0, listTreasureImg.Count);
                            }
                            numRandom = nextRandom;
                        }
                        for (int i = 0; i < listTreasureImg.Count; i++)
                        {
                            if (i == numRandom)
                            {
                                lightTreasure.position = listTreasureImg[numRandom].transform.position;
                                // The lit chest shows open or lose by its value, and every other
                                // chest is drawn closed.
                                if (listValue[i] > 0)
                                {
                                    ChangeImgTreasureOpen(listTreasureImg[i]);
                                }
                                else
                                {
                                    ChangeImgTreasureLose(listTreasureImg[i]);
                                }
                            }
                            else
                            {
                                ChangeImgTreasureClose(listTreasureImg[i]);
                            }
                        }
                        // Any progress beyond 1 is dropped, so each step takes at least
                        // timeFerTurn seconds.
                        progress = 0f;
                        numTurn++; //Đếm số lần ???ã xoay
                    }
                }
                else
                {
                    // Reached on the first frame after the last step. The flag is cleared so the
                    // result and balance are applied only once.
                    ShowResult(valueWin, listValue);
                    MainPlayerInfo._instance.SetGemBalance(newBalance);
                    isRundomLight = false;
                }
            }
        }

        /// <summary>
        /// Coroutine form of the same stepping as Update, ending with a 0.5 s pause before the
        /// result. It updates the gem balance only when numTurn ended at exactly numberTurnChange +
        /// 1.
        /// </summary>
        IEnumerator RandomLightTreasure(long prizeValue, long[] value, long balance)
        {            
            AudioManager.getInst().PlayDialTreasureAudio();
            while (numTurn < numberTurnChange + 1)
            {
                progress += Time.deltaTime / timeFerTurn;
                if (progress >= 1f)
                {                    
                    if(numTurn == numberTurnChange)
                    {
                        numRandom = numEndTreasure;
                    }
                    else
                    {
                        //Tạo số ngẫu nhiên mà không trùng với số trước đó
                        var nextRandom = Random.Range(0, listTreasureImg.Count);
                        while (nextRandom == numRandom)
                        {
                            nextRandom = Random.Range(0, listTreasureImg.Count);
                        }
                        numRandom = nextRandom;
                    }
                    for (int i = 0; i < listTreasureImg.Count; i++)
                    {
                        if (i == numRandom)
                        {
                            lightTreasure.position = listTreasureImg[numRandom].transform.position;
                            if (value[i] > 0)
                            {
                                ChangeImgTreasureOpen(listTreasureImg[i]);
                            }
                            else
                            {
                                ChangeImgTreasureLose(listTreasureImg[i]);
                            }
                        }
                        else
                        {
                            ChangeImgTreasureClose(listTreasureImg[i]);
                        }
                    }
                    progress = 0f;
                    numTurn++; //Đếm số lần ???ã xoay
                }
                yield return null;
            }
            yield return new WaitForSeconds(0.5f);
            ShowResult(prizeValue, value);
            if (numTurn == numberTurnChange + 1)
            {                
                MainPlayerInfo._instance.SetGemBalance(balance);
            }
        }

        /// <summary>
        /// Reveals every chest at once by its value. Win or loss is decided by prizeValue, not by
        /// listValue.
        /// </summary>
        public void ShowResult(long prizeValue, long[] value)
        {
            for (int i = 0; i < listTreasureImg.Count; i++)
            {
                if (value[i] > 0)
                {
                    ChangeImgTreasureOpen(listTreasureImg[i]);
                }
                else
                {
                    ChangeImgTreasureLose(listTreasureImg[i]);
                }
            }
            // Enlarges the won slot's label. Zero-value slots were set to size 40 in SetListValue.
            listValueTreasureText[numEndTreasure].fontSize = 60;
            closeBtn.gameObject.SetActive(true);
            if (prizeValue > 0)
            {
                AudioManager.getInst().PlayWinTreasureAudio();
                // On a win the coin particle plays and the octopus stays hidden.
                tweenOctopus.gameObject.SetActive(false);
                coinParticle.Play();
                textFinish.gameObject.SetActive(true);
                textFinish.SetPhraseName("WIN_TREASURE");
                textFinish.GetComponent<Text>().color = Color.yellow;

            }
            else
            {
                AudioManager.getInst().PlayLoseTreasureAudio();
                // On a loss the octopus is shown and both path tweens play, starting from the
                // positions set in StartClearEffect or Reset.
                tweenOctopus.gameObject.SetActive(true);
                tweenMermaid.PlayTween(null);
                tweenOctopus.PlayTween(null);
                textFinish.gameObject.SetActive(true);
                textFinish.SetPhraseName("LOSE_TREASURE");
                textFinish.GetComponent<Text>().color = new Color(0.9337f, 0.5137f, 1f, 1f);
            }
        }
        /// <summary>
        /// Open turns on every child of the chest. Close and lose turn them off, so the value text
        /// shows only on an open chest.
        /// </summary>
        private void ChangeImgTreasureOpen(Image treasure)
        {
            for (int i = 0; i < treasure.transform.childCount; i++)
            {
                treasure.transform.GetChild(i).gameObject.SetActive(true);
            }
            treasure.sprite = imgTreasureOpen;
            // The three chest sprites may differ in size, so each change resizes the image to its
            // sprite.
            treasure.SetNativeSize();
        }
        private void ChangeImgTreasureClose(Image treasure)
        {
            for (int i = 0; i < treasure.transform.childCount; i++)
            {
                treasure.transform.GetChild(i).gameObject.SetActive(false);
            }
            treasure.sprite = imgTreasureClose;
            treasure.SetNativeSize();
        }
        private void ChangeImgTreasureLose(Image treasure)
        {
            for (int i = 0; i < treasure.transform.childCount; i++)
            {
                treasure.transform.GetChild(i).gameObject.SetActive(false);
            }
            treasure.sprite = imgTreasureLose;
            treasure.SetNativeSize();
        }
       
        /// <summary>
        /// Puts the panel back in its pre-reveal state: chests closed, labels empty, counters at
        /// zero and tweens back at their starting positions.
        /// </summary>
        private void StartClearEffect()
        {
            for (int i = 0; i < listTreasureImg.Count; i++)
            {
                ChangeImgTreasureClose(listTreasureImg[i]);
                listValueTreasureText[i].text = string.Empty;
            }
           
            numRandom = 0;
            numTurn = 0;
            coinParticle.Stop();
            tweenMermaid.StopAllCoroutines();
            tweenOctopus.StopAllCoroutines();
            tweenOctopus.gameObject.SetActive(false);
            tweenMermaid.gameObject.SetActive(true);
            tweenMermaid.gameObject.transform.localPosition = new Vector3(0,0,0);
            tweenOctopus.gameObject.transform.localPosition = new Vector3(0, 1400, 0);
            // Also stops RandomLightTreasure if it is running, so an old loop cannot keep moving
            // the highlight.
            StopAllCoroutines();
            textFinish.gameObject.SetActive(false);
            closeBtn.gameObject.SetActive(false);
            isRundomLight = false;
        }

        //method to check show status
        public bool SetShow()
        {
            // Reports whether the effect is showing; Show sets this flag, and Reset and
            // CloseEffect clear it.
            return isShowEffectTreasure;
        }

        /// <summary>
        /// Hides the effect without touching popups or auto-fire, and stops the particle before
        /// returning it to the pool.
        /// </summary>
        public void Reset()
        {
            if (coinParticle != null)
            {
                coinParticle.Stop();
                ObjectPool.Recycle(coinParticle.gameObject.transform.parent);
            }
            coinParticle = null;
            tweenMermaid.StopAllCoroutines();
            tweenOctopus.StopAllCoroutines();
            tweenOctopus.gameObject.SetActive(false);
            tweenMermaid.gameObject.SetActive(true);
            tweenMermaid.gameObject.transform.localPosition = new Vector3(0, 0, 0);
            tweenOctopus.gameObject.transform.localPosition = new Vector3(0, 1400, 0);
            StopAllCoroutines();
            textFinish.gameObject.SetActive(false);
            closeBtn.gameObject.SetActive(false);
            gameObject.SetActive(false);
            isShowEffectTreasure = false;
            isRundomLight = false;
        }
        /// <summary>
        /// Closes after the player is done. Inside the game screen it also calls the local actor's
        /// TurnOnOffAuto when an actor exists.
        /// </summary>
        public void CloseEffect()
        {
            if (coinParticle != null)
            {
                ObjectPool.Recycle(coinParticle.gameObject.transform.parent);
            }
            coinParticle = null;
            gameObject.SetActive(false);
            isShowEffectTreasure = false;
            isRundomLight = false;     
            ScreenManager.getInst().SetStateHidePopup();
            if (ScreenManager.getInst().GetCurrentScreenCode() == SCREEN_CODE.IN_GAME_SCREEN)
            {
                if (MainPlayerInfo._instance.actor != null)
                {
                    //Bắn tự ???ộng
                    MainPlayerInfo._instance.actor.TurnOnOffAuto();
                }
            }
            ScreenManager.getInst().SetStateHidePopup();
        }
    }
}
