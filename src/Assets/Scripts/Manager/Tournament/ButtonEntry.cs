/*
 * Switches a button between two looks. InActiveButton makes it clickable, shows the inactive image
 * and plays the "Stop" state. ActiveButton shows the active image, plays "Play" and makes it
 * unclickable, so the selected entry can't be pressed again. It expects a Button on the same
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Manager.Tournament
{
    public class ButtonEntry : MonoBehaviour
    {
        public Image ImgActive;
        
        public Image ImgInActive;
        
        public Animator Animator;

        public void InActiveButton()
        {
            gameObject.GetComponent<Button>().interactable = true;
            ImgInActive.gameObject.SetActive(true);
            ImgActive.gameObject.SetActive(false);
            Animator.Play("Stop");
        }
        
        public void ActiveButton()
        {
            gameObject.GetComponent<Button>().interactable = false;
            ImgInActive.gameObject.SetActive(false);
            ImgActive.gameObject.SetActive(true);
            Animator.Play("Play");

        }

        private void Init()
        {
            gameObject.GetComponent<RectTransform>().localScale = Vector3.one;
            gameObject.GetComponent<RectTransform>().eulerAngles = Vector3.zero;
        }
    }
}
