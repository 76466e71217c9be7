namespace TelmeRia.Core.AnimationActivators
{
    public static class ReelAnimationActivatorExtensions
    {
        /// <summary>
        /// Stops every animation of the activator on a reel: an icon index of -1 matches any icon
        /// (as the action plans pass it to stop a reel's anticipations).
        /// </summary>
        public static void Stop(this IReelAnimationActivator activator, int reelNumber)
        {
            activator.Stop(reelNumber, -1, -1, -1);
        }

        /// <summary>
        /// Stops the activator's animation that belongs to no reel (a feature played over the whole reels):
        /// reel, position and icon index -1.
        /// </summary>
        public static void Stop(this IReelAnimationActivator activator)
        {
            activator.Stop(-1, -1, -1, -1);
        }

        /// <summary>
        /// Starts the animation of an icon on a reel with no particular animation number (-1), as the
        /// anticipators that tell their animations by icon alone are started.
        /// </summary>
        public static void Start(this IReelAnimationActivator activator, int reelNumber, int iconPosition, int iconIndex)
        {
            activator.Start(reelNumber, iconPosition, iconIndex, -1);
        }

        /// <summary>
        /// Stops the animation of an icon on a reel, whatever its animation number (-1).
        /// </summary>
        public static void Stop(this IReelAnimationActivator activator, int reelNumber, int iconPosition, int iconIndex)
        {
            activator.Stop(reelNumber, iconPosition, iconIndex, -1);
        }
    }
}
