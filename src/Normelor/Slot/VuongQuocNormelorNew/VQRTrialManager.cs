/*
 * Supplies offline spin results for trial play from per-room text files. StartTrial reads the
 * room's file and splits it into lines, each expected to hold one JSON GamePlayer. RandomResult
 * then deserializes a randomly chosen line and passes it to the view as a spin result, so
 * StartTrial must run first.
 */
using UnityEngine;
using System.Collections.Generic;
using Normelor.Slot.VuongQuocNormelor;
using Newtonsoft.Json;

namespace Normelor.Slot.VuongQuocNormelorNew {
    public class VQRTrialManager : MonoBehaviour {
        public static VQRTrialManager Instance;

        public TextAsset TrialTextFileRoom1;
        public TextAsset TrialTextFileRoom2;
        public TextAsset TrialTextFileRoom3;
        string _trialString;

        public List<string> ListTrial;

        int _listCount;

        int _random;

        GamePlayer _playerData;

		void Awake () {
            Instance = this;
        }

        public void StartTrial(int room) {
            // Rooms other than 1 to 3 keep the previously loaded text.
            switch(room) {
                case 1:
                    _trialString = TrialTextFileRoom1.text;
                    break;
                case 2:
                    _trialString = TrialTextFileRoom2.text;
                    break;
                case 3:
                    _trialString = TrialTextFileRoom3.text;
                    break;
            }
            ListTrial = new List<string>();
            // A trailing newline in the file yields an empty last entry, which still counts toward
            // _listCount.
            ListTrial.AddRange(_trialString.Split('\n'));
            _listCount = ListTrial.Count;
        }

        public void RandomResult() {
            // Integer Range excludes the maximum, so any index from 0 to _listCount - 1 can be
            // chosen.
            _random = Random.Range(0, _listCount);
            _playerData = JsonConvert.DeserializeObject<GamePlayer>(ListTrial[_random]);
            SlotManager<VQRNewManager>.Instance.View.ResultSpin(_playerData);
        }
    }
}
