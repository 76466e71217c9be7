/*
 * Outcome of one Slot249 wheel bonus round: the Slot221 result fields plus a free-spin mode id.
 */
using TelmeRia.Slot.Slot.Slot221;

namespace TelmeRia.Slot.Slot.Slot249.Bonus
{
    public class Slot249BonusItemResult : Slot221BonusItemResult
    {
        public int FreeSpinModeId { get; }
        /// <summary>
        /// The base always receives 0 as its third argument, whatever is passed in.
        /// </summary>
        public Slot249BonusItemResult(long winAmount, int freeSpinModeId, int freeSpinsCount, bool isNextBonusAvailable)
            : base(winAmount, isNextBonusAvailable, 0, freeSpinsCount)
        {
            FreeSpinModeId = freeSpinModeId;
        }

        /// <summary>
        /// Zero win, mode 0, no free spins and no follow-up bonus; the processor returns this when
        /// a round is cancelled.
        /// </summary>
        public static Slot249BonusItemResult CreateEmpty()
        {
            return new Slot249BonusItemResult(0, 0, 0, false);
        }
    }
}
