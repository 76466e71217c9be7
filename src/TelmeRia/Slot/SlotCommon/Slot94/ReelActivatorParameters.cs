/*
 * Keeps the four arguments a reel animation activator was started with; getter-only properties fix
 * them at construction.
 */
namespace TelmeRia.Slot.SlotCommon.Slot94
{
    public class ReelActivatorParameters : IReelActivatorParameters
    {
        public int ReelNumber { get; }
        public int IconPosition { get; }
        public int IconIndex { get; }
        public int AnimationNumber { get; }

        /// <summary>
        /// Stores each argument unchecked, in property order.
        /// </summary>
        public ReelActivatorParameters(int reelNumber, int iconPosition, int iconIndex, int animationNumber)
        {
            ReelNumber = reelNumber;
            IconPosition = iconPosition;
            IconIndex = iconIndex;
            AnimationNumber = animationNumber;
        }
    }
}
