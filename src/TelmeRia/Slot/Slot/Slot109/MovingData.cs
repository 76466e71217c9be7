using Monosyne.Entities;

namespace TelmeRia.Slot.Slot.Slot109
{
    /// <summary>
    /// A reel whose wild stack is nudged into full view: how many rows and which way it moves, the
    /// entity that plays the nudge, and how far the move has got.
    /// </summary>
    public class MovingData
    {
        public int Reel;

        /// <summary>
        /// Rows to move; the sign gives the way (negative moves up). Zero once the stack is in place.
        /// </summary>
        public int Direction;

        /// <summary>
        /// The force-stopped entity that plays the nudging animation.
        /// </summary>
        public Entity Entity;

        /// <summary>
        /// The reel's stop tapes have been set to the full stack.
        /// </summary>
        public bool Corrected;

        public bool IsAnimStopped;

        /// <summary>
        /// The stack stays on the reel through the free spins.
        /// </summary>
        public bool IsSticky;

        /// <summary>
        /// Whether the stack still has to be nudged: it has rows to move and is not yet corrected; in
        /// regular free spins a stack kept sticky from an earlier spin stays where it is.
        /// </summary>
        public bool IsMovingItem(bool isRegularFreespins)
        {
            if (isRegularFreespins && IsSticky)
            {
                return false;
            }

            return Direction != 0 && !Corrected;
        }
    }
}
