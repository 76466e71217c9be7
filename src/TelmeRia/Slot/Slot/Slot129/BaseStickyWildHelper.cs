using Monosyne;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.Slot.Slot129
{
    /// <summary>
    /// What a sticky wild component needs to know of its machine: the sticky wild's icon id, whether
    /// sticky wilds are on for a response (in free spins), and where a cell of the reels lies.
    /// </summary>
    public class BaseStickyWildHelper
    {
        public int StickyIconIndex { get; }

        protected MachineEnvironment MachineEnvironment { get; private set; }

        public BaseStickyWildHelper(int stickyWildId)
        {
            StickyIconIndex = stickyWildId;
        }

        public virtual void Initialize(MachineEnvironment environment)
        {
            MachineEnvironment = environment;
        }

        /// <summary>
        /// Sticky wilds belong to free spins: on while the response is part of a free spins round.
        /// </summary>
        public virtual bool IsActive(SpinResponse response)
        {
            return response.TotalFreeSpins > 0;
        }

        /// <summary>
        /// Position of the cell on reel r and row c: r and c symbol steps from the reels' origin, moved by
        /// the reels' offset.
        /// </summary>
        public virtual Vector2D GetPosition(int r, int c, Vector2D symbolSize, Vector2D offset)
        {
            return new Vector2D(r * symbolSize.X + offset.X, c * symbolSize.Y + offset.Y);
        }
    }
}
