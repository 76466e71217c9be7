using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot177.Jackpot
{
    /// <summary>
    /// What a jackpot panel item is built from: the panel holding its node and the item's index on it.
    /// </summary>
    public class JackpotPanelItemParameters
    {
        public ControlNode Panel { get; }

        public int ItemId { get; }

        public JackpotPanelItemParameters(ControlNode panel, int itemId)
        {
            Panel = panel;
            ItemId = itemId;
        }
    }
}
