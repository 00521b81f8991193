namespace DragonBones
{
    /// <summary>
    /// - The animation player interface.
    /// </summary>
    /// <version>DragonBones 4.5</version>
    /// <language>en_US</language>
    public interface IAnimateble
    {
        /// <summary>
        /// - Advance the time.
        /// </summary>
        /// <param name="passedTime">- The passed time. (In seconds)</param>
        /// <version>DragonBones 3.0</version>
        /// <language>en_US</language>
        void AdvanceTime(float passedTime);
        /// <summary>
        /// - The clock for the armature.
        /// When the clock is not cleared, the same armature can only be added to another clock after the previous clock has been cleared.
        /// </summary>
        /// <version>DragonBones 4.5</version>
        /// <language>en_US</language>
        WorldClock clock { get; set; }
    }
}
