// Stand-in for the Unity members the fish game ObroTor uses beyond CytaLor's: 2D ray casts (there is no physics:
// a ray hits nothing, and a test calls OnTriggerEnter2D as the engine would), touches (none), a bundle's
// sub-assets and all its assets, and the button states.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public partial struct Touch
    {
        public int fingerId;
    }

    public static partial class Input
    {
        public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException(nameof(index), "No touches"); }
    }

    public partial struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static partial class Physics2D
    {
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) { return new RaycastHit2D[0]; }
    }

    public partial class AssetBundle
    {
        /// <summary>The asset and its sub-assets, held under "name/sub-asset" (a sheet's sprites).</summary>
        public Object[] LoadAssetWithSubAssets(string name)
        {
            var all = new System.Collections.Generic.List<Object> { LoadAsset(name) };
            foreach (var pair in Content) if (pair.Key.StartsWith(name + "/")) all.Add(pair.Value);
            return all.ToArray();
        }
        public T[] LoadAllAssets<T>() where T : Object { return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<T>(Content.Values)); }
    }

}

namespace UnityEngine.EventSystems
{
    public partial class EventSystem
    {
        /// <summary>Nothing is pressed, so no pointer is over the UI.</summary>
        public bool IsPointerOverGameObject(int pointerId) { return false; }
    }
}

namespace UnityEngine.UI
{
    public partial struct SpriteState
    {
        public Sprite highlightedSprite;
        public Sprite pressedSprite;
        public Sprite disabledSprite;
    }

    public partial class Button
    {
        public SpriteState spriteState;
    }

    public partial class Selectable
    {
        protected enum SelectionState { Normal, Highlighted, Pressed, Selected, Disabled }

        protected virtual void DoStateTransition(SelectionState state, bool instant) { }
    }
}
