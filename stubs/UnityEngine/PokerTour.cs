// Stand-in for UnityEngine.UI.Dropdown (a list of options and the chosen index, raising onValueChanged when it
// changes) and LayoutGroup.childAlignment (held, nothing is laid out).
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public partial class LayoutGroup
    {
        public TextAnchor childAlignment;
    }

    public partial class Dropdown : Selectable
    {
        public partial class OptionData
        {
            public string text;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
        }

        public partial class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options = new List<OptionData>();
        int _value;
        public int value
        {
            get { return _value; }
            set
            {
                var v = Mathf.Clamp(value, 0, Mathf.Max(0, options.Count - 1));
                if (v == _value) return;
                // This stub only stores the index and raises the event, unlike Unity's Dropdown,
                // which also refreshes its caption text and image to the chosen option.
                _value = v;
                onValueChanged.Invoke(v);
            }
        }
        public void AddOptions(List<OptionData> list) { options.AddRange(list); }
        public void ClearOptions() { options.Clear(); _value = 0; }
    }
}
