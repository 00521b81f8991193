using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One Sodo cart: it carries the drawn number's sprite and runs its wheels while it moves.
/// </summary>
public class SodoXeManager : MonoBehaviour
{
    public Image imgNumber;
    public Animator animator;
    public bool isStop = true;

    public void InitResource(int number)
    {
        imgNumber.sprite = SodoManager.Instance.lsSpriteNumber[number - 1];
        imgNumber.gameObject.SetActive(true);
    }

    public void RemoveResource()
    {
        imgNumber.gameObject.SetActive(false);
    }

    public void StartMove()
    {
        isStop = false;
        if (animator != null)
            animator.enabled = true;
    }

    public void Stop()
    {
        isStop = true;
        if (animator != null)
            animator.enabled = false;
    }
}
