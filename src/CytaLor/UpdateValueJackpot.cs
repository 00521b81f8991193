/*
 * Polls the jackpot list every five seconds while enabled and counts value up to the last entry's
 * JackpotFund. Each poll waits, then calls GetListJackpot, and the callback schedules the next
 * poll, so each chain has only one request outstanding.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace CytaLor
{
    public class UpdateValueJackpot : MonoBehaviour
    {
        public TextNumberUpHelper value;

        private int pollGeneration;

        private void OnEnable()
        {
            pollGeneration++;
            StartCoroutine(ProgressGetJackpotInfo());
        }

        private void OnDisable()
        {
            StopAllCoroutines();
        }

        IEnumerator ProgressGetJackpotInfo()
        {
            yield return new WaitForSeconds(5.0f);
            // The generation is captured after the wait, and OnEnable bumps pollGeneration. A
            // reply to a request sent before a disable and re-enable is therefore ignored and does
            // not start a second chain.
            int generation = pollGeneration;
            BDontDestroySingleton<GameManager>.Instance.Connector.GetListJackpot(responseData =>
            {
                if (generation == pollGeneration)
                {
                    CallBackListJackpotInfo(responseData);
                }
            });
        }

        private void CallBackListJackpotInfo(ResponseData responseData)
        {
            if (!AppUtils.CheckErrorFromServerAPI(responseData))
            {
                return;
            }
            List<JackPotModel> jackpotInfoModel = null;
            try
            {
                jackpotInfoModel = JsonConvert.DeserializeObject<List<JackPotModel>>(responseData.data);
                // An empty list makes the index -1 throw. The exception is only logged, and
                // because the next poll is scheduled after this line, polling stops until the next
                // OnEnable.
                value.IncreaseTo(jackpotInfoModel[jackpotInfoModel.Count -1].JackpotFund);
                if (gameObject.activeInHierarchy)
                {
                    StartCoroutine(ProgressGetJackpotInfo());
                }
            }
            catch (Exception ex)
            {
                AppUtils.DebugLog(ex.ToString());
            }
        }
    }
}
