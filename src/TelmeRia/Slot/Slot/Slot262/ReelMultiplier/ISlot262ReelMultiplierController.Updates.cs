/*
 * Partial controller contract for refreshing multipliers, their state, or both, across all reels
 * or one reel, plus a per-reel respin animation.
 */
using System.Threading.Tasks;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot262.ReelMultiplier
{
    internal partial interface ISlot262ReelMultiplierController
    {
        void UpdateMultipliers();
        void UpdateMultipliersState();
        void UpdateAll();
        
        void UpdateMultiplierForReel(int reel);
        void UpdateMultiplierStateForReel(int reel);
        void UpdateAllForReel(int reel);
        
        /// <summary>
        /// isLastReSpin defaults to false when omitted.
        /// </summary>
        int GetMultiplierForReel(int reel, bool isLastReSpin = false);
        
        AbstractIntervalAction GetReSpinsMultiplierAnimation(int reel);
    }
}
