using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot.Olympia
{
    /// <summary>
    /// A target of the bonus game: opened once hit, closed again by Reset.
    /// </summary>
    public class BonusObject : MonoBehaviour
    {
        public int Id;
        public bool IsOpen;
        private Button _button;

        public void Init()
        {
            _button = GetComponent<Button>();
        }

        public IEnumerator OpenEffect()
        {
            IsOpen = true;
            _button.interactable = false;
            yield return new WaitForSeconds(0.5f);
        }

        public void Reset()
        {
            IsOpen = false;
            _button.interactable = true;
        }
    }
}
