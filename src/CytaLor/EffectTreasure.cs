/*
 * Runs a treasure-chest prize reveal. Show resets the panel, spawns a pooled coin effect, loads
 * the current room's prize values into the chest labels and starts a spinning highlight. Update
 * then moves the highlight to a random other chest once every timeFerTurn seconds. On the last hop
 * it lands on the awarded chest, after which Update shows the win or lose result and applies the
 * new gem balance. Update does nothing until Show sets isRundomLight. Reset and CloseEffect hide
 * the panel and return the coin effect to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Lean;
using UnityEngine.UI;

namespace CytaLor
{
    public class EffectTreasure : MonoBehaviour
    {
        /// <summary>
        /// Seconds per highlight hop. Update divides deltaTime by it, so 0.5 gives two hops per
        /// second.
        /// </summary>
        public float timeFerTurn = 0.5f;
        /// <summary>
        /// Number of random hops before the landing hop. With 6, the highlight moves 7 times in
        /// all, and the last move is onto the won chest.
        /// </summary>
        public int numberTurnChange = 6;

        /// <summary>
        /// Prize value per chest slot, filled by SetListValue. A value above zero shows the open
        /// sprite; zero or less shows the lose sprite.
        /// </summary>
        private long[] listValue = new long[4];

        public TweenPathPosition tweenMermaid;
        public TweenPathPosition tweenOctopus;

        public LeanLocalizedText textFinish;
        public Transform lightTreasure;
        public List<Image> listTreasureImg = new List<Image>();
        public List<Text> listValueTreasureText = new List<Text>();          //list text value treasure
        public ParticleSystem coinParticle;
        /// <summary>
        /// Index of the chest that is currently lit. Each random hop picks an index different from
        /// this one.
        /// </summary>
        private int numRandom = 0;
        /// <summary>
        /// Hops completed since StartClearEffect reset the counter to 0.
        /// </summary>
        private int numTurn = 0;
        /// <summary>
        /// Fraction of the current hop that has elapsed, running from 0 up to 1.
        /// </summary>
        float progress;

        public Sprite imgTreasureOpen;
        public Sprite imgTreasureClose;
        public Sprite imgTreasureLose;

        public Button closeBtn;
        bool isShowEffectTreasure = false;

        /// <summary>
        /// Slot index of the awarded prize, set by SetListValue.
        /// </summary>
        private int numEndTreasure;

        /// <summary>
        /// Drives the spin in Update. It is true from Show until the result is shown or the panel
        /// is reset or closed.
        /// </summary>
        private bool isRundomLight;
        private long valueWin;
        private long newBalance;

        /// <summary>
        /// Walks the global prize list and keeps only the entries whose RoomID equals the current
        /// room number plus one, assigning them to consecutive slots in list order. The slot that
        /// holds prizeId becomes numEndTreasure. Zero-value prizes get a blank label. For the won
        /// prize, a prizeValue that differs from the listed value replaces it in both the label and
        /// listValue. Example: matching entries valued 0, 500, 0 and 2000 fill slots 0 to 3, and a
        /// prizeId belonging to the 2000 entry gives numEndTreasure 3.
        /// </summary>
        public void SetListValue(int prizeId, long prizeValue)
        {
            // j counts filled slots, and filling stops once j reaches the number of value labels.
            int j = 0;
            // Reset here so that a prizeId not found in this room falls back to slot 0.
            numEndTreasure = 0;
            for (int i = 0; i < FishHunterApiConfig.Instance.gameData.ListPrizes.Count; i++)
            {
                if (j < listValueTreasureText.Count && FishHunterApiConfig.Instance.gameData.ListPrizes[i].RoomID == AppUtils.ConvertNumberRoomNormal(GameLogic.instance.roomProperty.multiBaseMoney) + 1)
                {
                    if (FishHunterApiConfig.Instance.gameData.ListPrizes[i].PrizeID == prizeId)
                    {
                        numEndTreasure = j;
                    }
                    if (FishHunterApiConfig.Instance.gameData.ListPrizes[i].PrizeValue == 0)
                    {
                        // Empty slots use font size 40; ShowResult enlarges only the won slot, to
                        // 60.
                        listValueTreasureText[j].fontSize = 40;
                        listValueTreasureText[j].text = "";
                        listValue[j] = FishHunterApiConfig.Instance.gameData.ListPrizes[i].PrizeValue;
                        j++;
                    }
                    else
                    {
                        if (FishHunterApiConfig.Instance.gameData.ListPrizes[i].PrizeID == prizeId && FishHunterApiConfig.Instance.gameData.ListPrizes[i].PrizeValue != prizeValue)
                        {
                            listValueTreasureText[j].transform.localScale = Vector3.one;
                            listValueTreasureText[j].text = AppUtils.formatMoney4(prizeValue);
                            listValue[j] = prizeValue;
                        }
                        else
                        {
                            listValueTreasureText[j].transform.localScale = Vector3.one;
                            listValueTreasureText[j].text = AppUtils.formatMoney4(FishHunterApiConfig.Instance.gameData.ListPrizes[i].PrizeValue);
                            listValue[j] = FishHunterApiConfig.Instance.gameData.ListPrizes[i].PrizeValue;
                        }
                        j++;
                    }
                }
            }
        }

        /// <summary>
        /// The old coin effect is recycled and a new one spawned before StartClearEffect runs,
        /// because that method calls Stop on coinParticle, which CloseEffect and Reset leave null.
        /// </summary>
        public void Show(int prizeId, long prizeValue, long balance)
        {
            gameObject.SetActive(true);
            isShowEffectTreasure = true;

            //Clear Effect cũ nếu còn
            if (coinParticle != null)
            {
                // The particle's parent transform is what gets recycled, so the particle must sit
                // directly under the spawned prefab root.
                ObjectPool.Recycle(coinParticle.gameObject.transform.parent);
            }
            GameObject coin = ObjectPool.Spawn(Singleton<PrefabsControl>.Instance.coinTreasure, InGameUI.instance.effectManager.coinTreasureParent.transform, new Vector3(0, 0, 0));
            coinParticle = coin.GetComponentInChildren<ParticleSystem>();

            StartClearEffect();
            SetListValue(prizeId, prizeValue);
            // The highlight starts over the first chest before the spin begins.
            lightTreasure.position = listTreasureImg[0].transform.position;
            // The balance and prize are stored for Update to apply when the spin ends. Setting
            // isRundomLight afterwards starts the spin on the next frame.
            newBalance = balance;
            valueWin = prizeValue;
            isRundomLight = true;

            AudioManager.getInst().PlayDialTreasureAudio();
            // Closes any open confirm popup while the reveal runs.
            if (ScreenManager.getInst().isShowPopup)
            {
                ScreenManager.getInst().HideConfirmPopup();
            }
        }

        /// <summary>
        /// Each frame adds deltaTime divided by timeFerTurn to progress. When progress reaches 1, a
        /// hop happens and progress resets to 0 without carrying over the excess. Hops 0 to
        /// numberTurnChange-1 light a random chest; hop numberTurnChange lands on numEndTreasure.
        /// On the next frame the result is shown and the balance applied, exactly once, because
        /// isRundomLight is then cleared. Example: with 0.5 s per hop and 6 turns, there are 7 hops
        /// in about 3.5 s.
        /// </summary>
        void Update()
        {
            if (isRundomLight)
            {
                if (numTurn < numberTurnChange + 1)
                { // quay số.
                    progress += Time.deltaTime / timeFerTurn;
                    if (progress >= 1.0f)
                    {
                        if (numTurn == numberTurnChange)
                        {
                            numRandom = numEndTreasure;
                        }
                        else
                        {
                            // Redraws until the index differs from the lit chest, so two
                            // consecutive hops never light the same chest.
                            int j = UnityEngine.Random.Range(0, listTreasureImg.Count);

                            while (j == numRandom)
                            {
                                j = UnityEngine.Random.Range(0, listTreasureImg.Count);
                            }

                            numRandom = j;
                        }
                        // Only the lit chest shows open or lose; every other chest is forced
                        // closed.
                        for (int i = 0; i < listTreasureImg.Count; i++)
                        {
                            if (i == numRandom)
                            {
                                lightTreasure.position = listTreasureImg[numRandom].transform.position;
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

                        progress = 0f;
                        numTurn++;
                    }
                }
            else
                {
                    ShowResult(valueWin, listValue);
                    MainPlayerInfo._instance.SetGemBalance(newBalance);
                    isRundomLight = false;
                }
            }
        }

        /// <summary>
        /// Coroutine form of the same spin, which reads its arguments instead of the stored fields.
        /// It yields once per frame, waits half a second after the last hop, shows the result, and
        /// then applies the balance when numTurn ends at numberTurnChange+1. StopAllCoroutines in
        /// StartClearEffect and Reset halts it.
        /// </summary>
        IEnumerator RandomLightTreasure(long prizeValue, long[] value, long balance)
        {
            AudioManager.getInst().PlayDialTreasureAudio();
            while(numTurn < numberTurnChange + 1)
            { // quay số.
                progress += Time.deltaTime / timeFerTurn;
                if (progress >= 1.0f)
                {
                    if (numTurn == numberTurnChange)
                    {
                        numRandom = numEndTreasure;
                    }
                    else
                    {
                        int j = UnityEngine.Random.Range(0, listTreasureImg.Count);

                        while (j == numRandom)
                        {
                            j = UnityEngine.Random.Range(0, listTreasureImg.Count);
                        }

                        numRandom = j;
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
                    numTurn++;
                }
                yield return null;
            }
			yield return new WaitForSeconds (0.5f);
            ShowResult(prizeValue, value);
            if (numTurn == numberTurnChange + 1)
            {
                MainPlayerInfo._instance.SetGemBalance(balance);
            }
        }

        /// <summary>
        /// Reveals every chest at once, open where the slot value is above zero and lose otherwise.
        /// It enlarges the won slot's label and enables the close button. The win or lose branch is
        /// chosen by prizeValue alone.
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
            listValueTreasureText[numEndTreasure].fontSize = 60;
            closeBtn.gameObject.SetActive(true);
            if (prizeValue > 0)
            {
                AudioManager.getInst().PlayWinTreasureAudio();
                // Win branch: hides the octopus and plays the coin particles.
                tweenOctopus.gameObject.SetActive(false);
                coinParticle.Play();
                textFinish.gameObject.SetActive(true);
                textFinish.SetPhraseName("WIN_TREASURE");
                textFinish.GetComponent<Text>().color = Color.yellow;
            }
            else
            {
                AudioManager.getInst().PlayLoseTreasureAudio();
                // Lose branch: shows the octopus and plays both path tweens.
                tweenOctopus.gameObject.SetActive(true);
                tweenMermaid.PlayTween();
                tweenOctopus.PlayTween();
                textFinish.gameObject.SetActive(true);
                textFinish.SetPhraseName("LOSE_TREASURE");
                textFinish.GetComponent<Text>().color = new Color(0.9337f, 0.5137f, 1, 1);
            }
        }

        /// <summary>
        /// Open is the only one of the three chest states that activates the chest's child objects.
        /// Each state also resets the Image to its sprite's native size.
        /// </summary>
        void ChangeImgTreasureOpen(Image treasure)
        {
            for (int i = 0; i < treasure.transform.childCount; i++)
            {
                treasure.transform.GetChild(i).gameObject.SetActive(true);
            }
            treasure.sprite = imgTreasureOpen;
            treasure.SetNativeSize();
        }

        void ChangeImgTreasureClose(Image treasure)
        {
            for (int i = 0; i < treasure.transform.childCount; i++)
            {
                treasure.transform.GetChild(i).gameObject.SetActive(false);
            }
            treasure.sprite = imgTreasureClose;
            treasure.SetNativeSize();
        }

        /// <summary>
        /// Hides the children like the closed state does, but uses the lose sprite.
        /// </summary>
        void ChangeImgTreasureLose(Image treasure)
        {
            for (int i = 0; i < treasure.transform.childCount; i++)
            {
                treasure.transform.GetChild(i).gameObject.SetActive(false);
            }
            treasure.sprite = imgTreasureLose;
            treasure.SetNativeSize();
        }

        /// <summary>
        /// Returns the panel to its pre-spin state: all chests closed with empty labels, counters
        /// at 0, tweens stopped, the mermaid at the origin and the octopus parked at y 1400. It
        /// expects at least as many value labels as chest images. It also clears isRundomLight, so
        /// Show sets that flag only after calling this method.
        /// </summary>
        void StartClearEffect()
        {
            for (int i = 0; i < listTreasureImg.Count; i++)
            {
                ChangeImgTreasureClose(listTreasureImg[i]);
                listValueTreasureText[i].text = "";
            }
            numRandom = 0;
            numTurn = 0;
            coinParticle.Stop();
            tweenMermaid.StopAllCoroutines();
            tweenOctopus.StopAllCoroutines();

            tweenOctopus.gameObject.SetActive(false);
            tweenMermaid.gameObject.SetActive(true);
            tweenMermaid.gameObject.transform.localPosition = new Vector3(0, 0, 0);
            tweenOctopus.gameObject.transform.localPosition = new Vector3(0, 1400, 0);

            // Also stops a running RandomLightTreasure.
            StopAllCoroutines();
            textFinish.gameObject.SetActive(false);
            closeBtn.gameObject.SetActive(false);
            isRundomLight = false;
        }

        /// <summary>
        /// Returns whether Show has run since the last Reset or CloseEffect. It changes no state.
        /// </summary>
        public bool SetShow()
        {
            return isShowEffectTreasure;
        }

        /// <summary>
        /// Stops and pools the coin effect, returns the tweens to their start positions, hides the
        /// panel and clears both flags. It does not change popup state or auto mode.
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
        /// Pools the coin effect and hides the panel without stopping tweens or coroutines. It then
        /// marks the popup hidden and, when the in-game screen is current and the player has an
        /// actor, calls TurnOnOffAuto.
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

            //Set trạng thái hide popup
            ScreenManager.getInst().SetStateHidePopup();

            if (ScreenManager.getInst().GetCurrentScreenCode() == SCREEN_CODE.IN_GAME_SCREEN && MainPlayerInfo._instance.actor != null)
            {
                MainPlayerInfo._instance.actor.TurnOnOffAuto();
            }

            ScreenManager.getInst().SetStateHidePopup();
        }
    }
}
