/*
 * Shows baseContent followed by one entry of values in the attached Text and steps through the
 * entries with wraparound. curIndex records which entry is shown, except after setCustomValue, and
 * the two buttons are locked or unlocked together.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Normelor.Slot.VuongQuocNormelorNew {
public class TextValueUpDown : MonoBehaviour {
    public string baseContent;
    public string[] values;
    Text content;
    public int curIndex;
    public Button btnUp, btnDown;
    // Use this for initialization
    void Awake() {
        content = gameObject.GetComponent<Text>();
    }
    void Start() {

    }

    /// <summary>
    /// Wraps past the last entry: with three values and curIndex 2, the next index 3 becomes 0;
    /// setValueDown likewise turns -1 into 2.
    /// </summary>
    public void setValueUp() {
        curIndex++;
        curIndex = curIndex < values.Length ? curIndex : 0;
        content.text = baseContent + values[curIndex];
    }

    public void setValueDown() {
        curIndex--;
        curIndex = curIndex >= 0 ? curIndex : values.Length - 1;
        content.text = baseContent + values[curIndex];
    }

    public void setValue(int index) {
        curIndex = index;
        content.text = baseContent + values[curIndex];
    }

    public void setValueMax() {
        curIndex = values.Length - 1;
        content.text = baseContent + values[curIndex];
    }

    public void setValueMin() {
        curIndex = 0;
        content.text = baseContent + values[curIndex];
    }

    /// <summary>
    /// Shows free text without changing curIndex; setToCurIndex puts the indexed entry back.
    /// </summary>
    public void setCustomValue(string value) {
        content.text = baseContent + value;
    }

    public void setToCurIndex() {
        content.text = baseContent + values[curIndex];
    }

    public void disableBtn() {
        btnUp.interactable = false;
        btnDown.interactable = false;
    }

    public void enableBtn() {
        btnUp.interactable = true;
        btnDown.interactable = true;
    }
}
}
