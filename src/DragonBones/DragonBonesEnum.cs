using System;
using UnityEngine;

namespace DragonBones
{
    /// <summary>
    /// - The event type.
    /// </summary>
    /// <version>DragonBones 4.5</version>
    /// <language>en_US</language>
    public enum EventType
    {
        /// <private/>
        None = -1,
        /// <version>DragonBones 4.5</version>
        /// <language>en_US</language>
        Frame = 10,
        /// <version>DragonBones 4.5</version>
        /// <language>en_US</language>
        Sound = 11
    }

    /// <summary>
    /// - The action type.
    /// </summary>
    /// <version>DragonBones 5.0</version>
    /// <language>en_US</language>
    /// <private/>
    public enum ActionType
    {
        /// <private/>
        None = -1,
        /// <private/>
        Play = 0
    }

    /// <summary>
    /// - The armature type.
    /// </summary>
    /// <version>DragonBones 3.0</version>
    /// <language>en_US</language>
    public enum ArmatureType
    {
        /// <private/>
        None = -1,
        /// <version>DragonBones 4.5</version>
        /// <language>en_US</language>
        Armature = 0,
        /// <private/>
        MovieClip = 1,
        /// <private/>
        Stage = 2
    }

    /// <summary>
    /// - The display type.
    /// </summary>
    /// <version>DragonBones 4.5</version>
    /// <language>en_US</language>
    public enum DisplayType
    {
        /// <private/>
        None = -1,
        /// <version>DragonBones 4.5</version>
        /// <language>en_US</language>
        Image = 0,
        /// <version>DragonBones 4.5</version>
        /// <language>en_US</language>
        Armature = 1,
        /// <private/>
        Mesh = 2,
        /// <version>DragonBones 5.0</version>
        /// <language>en_US</language>
        BoundingBox = 3
    }

    /// <summary>
    /// - The bounding box type.
    /// </summary>
    /// <version>DragonBones 5.0</version>
    /// <language>en_US</language>
    public enum BoundingBoxType
    {
        /// <private/>
        None = -1,
        /// <version>DragonBones 5.0</version>
        /// <language>en_US</language>
        Rectangle = 0,
        /// <version>DragonBones 5.0</version>
        /// <language>en_US</language>
        Ellipse = 1,
        /// <version>DragonBones 5.1</version>
        /// <language>en_US</language>
        Polygon = 2
    }

    /// <summary>
    /// - The animation fade out mode.
    /// </summary>
    /// <version>DragonBones 5.0</version>
    /// <language>en_US</language>
    public enum AnimationFadeOutMode
    {
        /// <private/>
        None = 0,
        /// <version>DragonBones 4.5</version>
        /// <language>en_US</language>
        SameLayer = 1,
        /// <version>DragonBones 4.5</version>
        /// <language>en_US</language>
        SameGroup = 2,
        /// <version>DragonBones 4.5</version>
        /// <language>en_US</language>
        SameLayerAndGroup = 3,
        /// <version>DragonBones 4.5</version>
        /// <language>en_US</language>
        All = 4
    }

    /// <summary>
    /// Flags values are powers of two, so codes combine with bitwise OR, for example Left | Top =
    /// 5; InSide = 0 means no bits are set.
    /// </summary>
    [Flags]
    internal enum OutCode
    {
        InSide = 0,
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8
    }

    /// <private/>
    internal enum TweenType
    {
        None = 0,
        Once = 1,
        Always = 2
    }

    /// <private/>
    internal enum BoneTransformDirty
    {
        None,
        Self,
        All
    }

    /// <summary>
    /// The first argument is the event type string; T is the type of the event payload delivered
    /// with it.
    /// </summary>
    public delegate void ListenerDelegate<T>(string type, T eventObject);
}
