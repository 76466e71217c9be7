/*
 * A shared contract for breaking tile parts that accept a level value.
 */
namespace TelmeRia.Slot.Slot.Slot171.BreakingTiles
{
    public interface IBreakingTileWithLevel
    {
        void SetLevel(int level);
    }
}
