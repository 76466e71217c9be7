using TelmeRia.Slot.Slot.Slot154.BreakingTiles;

namespace TelmeRia.Slot.Slot.Slot171.BreakingTiles
{
    /// <summary>
    /// A progress level that also shows which tier it stands at.
    /// </summary>
    public interface ILevelItemWithLevel : ILevelItem
    {
        void SetLevel(int level);
    }
}
