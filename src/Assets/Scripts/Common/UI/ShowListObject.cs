using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A drop-down list: Init lays out one button per entry under Content; clicking one chooses it, shows its
/// name on the label and keeps its value in valueObject. Nothing is chosen until the player clicks.
/// </summary>
public class ShowListObject : MonoBehaviour
{
    public class ListKindObject
    {
        public ListKindObject(string name, string value, string extra)
        {
            this.name = name;
            this.value = value;
            this.extra = extra;
        }

        public string name;
        public string value;
        public string extra;
    }

    public List<ListKindObject> listKindObject = new List<ListKindObject>();
    public string valueObject = string.Empty;
    public Text TxtSelected;
    public Transform Content;

    public void Init()
    {
        valueObject = string.Empty;
        if (TxtSelected != null) TxtSelected.text = string.Empty;
        var parent = Content != null ? Content : transform;
        for (int i = parent.childCount - 1; i >= 0; i--) Destroy(parent.GetChild(i).gameObject);
        foreach (var kind in listKindObject)
        {
            var item = new GameObject(kind.name);
            item.transform.SetParent(parent, false);
            item.AddComponent<Text>().text = kind.name;
            var chosen = kind;
            item.AddComponent<Button>().onClick.AddListener(() => Choose(chosen));
        }
    }

    private void Choose(ListKindObject kind)
    {
        valueObject = kind.value;
        if (TxtSelected != null) TxtSelected.text = kind.name;
    }
}
