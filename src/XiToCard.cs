/*
 * One card slot showing either a face sprite from the manager's CardSprites, indexed by card
 * value, or the shared hidden-back sprite; a Value of -1 marks a cleared or hidden slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class XiToCard : MonoBehaviour {
    
    [HideInInspector]
    public int Value;
    
    public Image Image;
    
    public Image Border;
    
    public void Init()
    {
        Value = -1;
        gameObject.SetActive(false);
        Image.color = Color.white;
        Image.sprite = BSingleton<XiToManager>.Instance.CardHide;
        Image.transform.localPosition = Vector3.zero;
        Border.transform.localPosition = Vector3.zero;
    }
    
    public void Show(int value, bool isVisible)
    {
        gameObject.SetActive(true);
        if (Border) Border.gameObject.SetActive(false);
        Value = value;
        if (value > -1)
        {
            // A card not marked visible still shows its face, tinted grey.
            Image.color = isVisible ? Color.white : new Color(.4f, .4f, .4f, 1f);
            Image.sprite = BSingleton<XiToManager>.Instance.CardSprites[value];
        }
        else
        {
            Image.sprite = BSingleton<XiToManager>.Instance.CardHide;
        }
    }
}
