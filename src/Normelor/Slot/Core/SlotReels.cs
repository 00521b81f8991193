using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot
{
    /// <summary>
    /// The reels of a 5x3 slot: they turn from OnclickStartSpin until the result's 15 item ids are given
    /// (GetData) and the spin has lasted MinSpinTime, then show the items and report OnSpinDone.
    /// </summary>
    public abstract class SlotReels<T> : BSingleton<T> where T : MonoBehaviour
    {
        public Image[] Items = new Image[0];
        public Sprite[] ItemSprites = new Sprite[0];
        public float MinSpinTime = 1f;
        public bool IsSpinning;
        public List<int> ShownItems = new List<int>();

        private List<int> _data;

        public void OnclickStartSpin()
        {
            _data = null;
            IsSpinning = true;
            StartCoroutine(IESpin());
        }

        public void GetData(List<int> items)
        {
            _data = items;
        }

        /// <summary>Ends the spin on the items already shown (no result will come).</summary>
        public void ForceStopSpin()
        {
            _data = ShownItems;
        }

        public void StopSpinImediate()
        {
            StopAllCoroutines();
            IsSpinning = false;
        }

        private IEnumerator IESpin()
        {
            yield return new WaitForSeconds(MinSpinTime);
            while (_data == null)
            {
                yield return null;
            }
            ShownItems = _data;
            for (int i = 0; i < Items.Length && i < ShownItems.Count; i++)
            {
                int id = ShownItems[i] - 1;
                if (id >= 0 && id < ItemSprites.Length)
                {
                    Items[i].sprite = ItemSprites[id];
                }
            }
            IsSpinning = false;
            OnSpinDone();
        }

        protected abstract void OnSpinDone();
    }

    /// <summary>
    /// The pay lines drawn over the reels: line n is Lines[n - 1]; ids outside the list are ignored.
    /// </summary>
    public abstract class SlotDrawLine<T> : BSingleton<T> where T : MonoBehaviour
    {
        public GameObject[] Lines = new GameObject[0];

        public void ShowLine(int id)
        {
            if (id > 0 && id <= Lines.Length)
            {
                Lines[id - 1].SetActive(true);
            }
        }

        public void HideLine(int id)
        {
            if (id > 0 && id <= Lines.Length)
            {
                Lines[id - 1].SetActive(false);
            }
        }

        public void HideAllLine()
        {
            for (int i = 0; i < Lines.Length; i++)
            {
                Lines[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Trial play: each line of TrialText is one stored spin result in JSON; RandomResult plays one of them.
    /// </summary>
    public abstract class SlotTrial<T> : BSingleton<T> where T : MonoBehaviour
    {
        public TextAsset TrialText;
        public List<string> ListTrial = new List<string>();

        public void StartTrial()
        {
            ListTrial.Clear();
            foreach (var line in TrialText.text.Split('\n'))
            {
                if (line.Trim().Length > 0)
                {
                    ListTrial.Add(line);
                }
            }
        }

        public void RandomResult()
        {
            ShowResult(ListTrial[Random.Range(0, ListTrial.Count)]);
        }

        protected abstract void ShowResult(string json);
    }

    /// <summary>
    /// A game's sounds: every AudioSource under it, muted together.
    /// </summary>
    public class SlotSound<T> : BSingleton<T> where T : MonoBehaviour
    {
        public void OffSound(bool isOff)
        {
            foreach (var source in GetComponentsInChildren<AudioSource>(true))
            {
                source.mute = isOff;
            }
        }

        public void TurnOnSound()
        {
            OffSound(false);
        }

        public void TurnOffSound()
        {
            OffSound(true);
        }
    }
}
