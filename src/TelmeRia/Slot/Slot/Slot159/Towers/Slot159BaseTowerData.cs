/*
 * Turns server progress into a zero-based level index; progress 0 gives -1, meaning no level
 * reached.
 */
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot159.Towers
{
    public class Slot159BaseTowerData
    {
        public int CurrentLevelIndex { get; }
        
        public Slot159BaseTowerData(ProgressiveState state)
        {
            CurrentLevelIndex = state.currentProgress - 1;
        }
    }
}
