using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The quick-link button: opens and closes the quick-link panel.
/// </summary>
public class QuickLinkButton : MonoBehaviour
{
    public GameObject PanelQuickLink;

    private void Awake()
    {
        var button = GetComponent<Button>();
        if (button != null) button.onClick.AddListener(() => PanelQuickLink.SetActive(!PanelQuickLink.activeSelf));
    }
}
