// Stand-in for the DragonBones runtime (skeletal animation): the data base classes that the game's DragonBones
// pieces extend, and the armature component with its animation speed. Nothing is animated.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    /// <summary>Pooled runtime object: BorrowObject hands out a cleared one.</summary>
    public abstract class BaseObject
    {
        static readonly Dictionary<Type, Stack<BaseObject>> pool = new Dictionary<Type, Stack<BaseObject>>();

        protected abstract void _onClear();

        public static T BorrowObject<T>() where T : BaseObject, new()
        {
            if (pool.TryGetValue(typeof(T), out var stack) && stack.Count > 0) return (T)stack.Pop();
            var o = new T();
            o._onClear();
            return o;
        }

        public void ReturnToPool()
        {
            _onClear();
            if (!pool.TryGetValue(GetType(), out var stack)) pool[GetType()] = stack = new Stack<BaseObject>();
            stack.Push(this);
        }
    }

    public class TextureData : BaseObject
    {
        public string name;
        protected override void _onClear() { name = null; }
    }

    public abstract class TextureAtlasData : BaseObject
    {
        public string name;
        protected override void _onClear() { name = null; }
        public abstract TextureData GenerateTextureData();
    }

    public class WorldClock
    {
        public float time;
        public float timeScale = 1;
    }

    public class Animation
    {
        public float timeScale = 1;
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        public readonly Animation animation = new Animation();
    }
}
