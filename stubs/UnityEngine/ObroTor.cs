// Stand-in for the Unity members the fish game ObroTor uses: 2D colliders and ray casts (there is no physics:
// a ray hits nothing, and a test calls OnTriggerEnter2D as the engine would), touches (none), particle
// systems, a bundle's sub-assets and all its assets, the look rotation, and the button and input field states.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public partial struct Vector2
    {
        public static Vector2 Scale(Vector2 a, Vector2 b) { return new Vector2(a.x * b.x, a.y * b.y); }
    }

    public partial struct Quaternion
    {
        /// <summary>The rotation whose z axis is forward and whose y axis is as near upwards as it can be.</summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            var f = forward.normalized;
            var r = new Vector3(upwards.y * f.z - upwards.z * f.y, upwards.z * f.x - upwards.x * f.z, upwards.x * f.y - upwards.y * f.x).normalized;
            var u = new Vector3(f.y * r.z - f.z * r.y, f.z * r.x - f.x * r.z, f.x * r.y - f.y * r.x);
            float trace = r.x + u.y + f.z;
            if (trace > 0)
            {
                float s = (float)Math.Sqrt(trace + 1) * 2;
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
            }
            if (r.x > u.y && r.x > f.z)
            {
                float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
                return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z)
            {
                float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
                return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            float t = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
            return new Quaternion((f.x + r.z) / t, (f.y + u.z) / t, t / 4, (r.y - u.x) / t);
        }
    }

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

    public partial class Collider2D : Behaviour
    {
        public Vector2 offset;
    }

    public partial class BoxCollider2D : Collider2D
    {
        public Vector2 size;
    }

    public partial class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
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

    public partial class InputField
    {
        public virtual void OnSelect(BaseEventData eventData) { EventSystem.current?.SetSelectedGameObject(gameObject); }
    }

    public partial class Selectable
    {
        protected enum SelectionState { Normal, Highlighted, Pressed, Selected, Disabled }

        protected virtual void DoStateTransition(SelectionState state, bool instant) { }
    }
}
