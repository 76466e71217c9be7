/*
 * A tile item that carries a level and can be highlighted for a level.
 */
using TelmeRia.Slot.Components.BreakingTiles;

namespace TelmeRia.Slot.Slot.Slot171.BreakingTiles
{
    public interface ITileItemWithLevel : ITileItem, IBreakingTileWithLevel
    {
        void Highlight(int level);
    }
}
