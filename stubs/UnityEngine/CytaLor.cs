// Stand-in for the Unity members the fish game CytaLor uses: 2D physics components holding their values
// (no physics runs; a test calls a trigger itself), particle systems that only record whether they play,
// and the few math, layout and input-field members its scripts call.
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public partial class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public partial class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;
    }

    public partial class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public partial class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public partial class Rigidbody2D : Component
    {
        public Vector2 position;

        /// <summary>Moves the body's transform straight there (no interpolation over the physics step).</summary>
        public void MovePosition(Vector2 target)
        {
            position = target;
            transform.position = new Vector3(target.x, target.y, transform.position.z);
        }
    }

    public partial struct Quaternion
    {
        /// <summary>In the screen's plane: the turn about z that points the up axis along upwards.</summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
        {
            return Euler(0, 0, Mathf.Atan2(-upwards.x, upwards.y) * Mathf.Rad2Deg);
        }
    }

    public partial struct Vector2
    {
        public static Vector2 Scale(Vector2 a, Vector2 b) { return new Vector2(a.x * b.x, a.y * b.y); }
    }

    public partial struct Vector3
    {
        public static Vector3 back { get { return new Vector3(0, 0, -1); } }
    }

    public static partial class Mathf
    {
        public static float Atan(float f) { return (float)System.Math.Atan(f); }
    }
}

namespace UnityEngine.UI
{
    public partial class Image
    {
        public bool fillClockwise = true;
    }

    public partial class GridLayoutGroup
    {
        /// <summary>Nothing is laid out here: the children keep the positions they were given.</summary>
        public void SetLayoutVertical() { }
        public void SetLayoutHorizontal() { }
    }

    public partial class InputField
    {
        public void OnSelect(BaseEventData eventData) { isFocused = true; }
        public void MoveTextEnd(bool shift) { }
    }
}
