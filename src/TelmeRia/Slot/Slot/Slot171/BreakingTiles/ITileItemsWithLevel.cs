/*
 * A tile collection that carries a level and returns an interval action animating a new level.
 */
using TelmeRia.Slot.Components.BreakingTiles;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot171.BreakingTiles
{
    public interface ITileItemsWithLevel : ITileItems, IBreakingTileWithLevel
    {
        AbstractIntervalAction GetNewLevelAnimation(int level);
    }
}
