/*
 * Button subclass that turns off the hover sprite and gives press feedback by scale. It shrinks to
 * 90% while pressed and returns to full size when selected, normal or highlighted.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ObroTor
{
    public class MyButton : Button
    {
        private Transform trans;

        private void Awake()
        {
            trans = transform;
            var sprite = new SpriteState();
            sprite = GetComponent<Button>().spriteState;
            // With a sprite-swap transition, clearing the highlighted sprite means hovering shows
            // no separate image. Disabled is not matched below, so a disabled button keeps its
            // last scale.
            sprite.highlightedSprite = null;
            GetComponent<Button>().spriteState = sprite;
        }

        protected override void DoStateTransition(SelectionState state, bool instant)
        {
            base.DoStateTransition(state, instant);
            if (state == SelectionState.Selected)
                trans.localScale = Vector3.one;
            else if (state == SelectionState.Normal)
                trans.localScale = Vector3.one;
            else if (state == SelectionState.Highlighted)
                trans.localScale = Vector3.one;
            else if (state == SelectionState.Pressed)
                trans.localScale = Vector3.one * 0.9f;
        }


    }
}
