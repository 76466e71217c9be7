/*
 * A progress bar item that also accepts a level and reacts to a break.
 */
using TelmeRia.Slot.Slot.Slot154.BreakingTiles;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot171.BreakingTiles
{
    public interface IProgressBarItemWithLevel : IProgressBarItem, IBreakingTileWithLevel
    {
        void OnBreak();
    }
}
