namespace TelmeRia.Shared.Slot.SlotCommon.Slot273.Switcher
{
    /// <summary>
    /// The slot switcher of slot 273: the scene name pattern of each engine's slot object (formatted
    /// with the engine index), the first free-spin engine and how many free-spin sizes there are,
    /// the background states, and the feature bet indicator node with its two states.
    /// </summary>
    public class Slot273SwitcherConfig : ISlot273FeatureBetIndicatorConfig, ISlot273IndicatorStatesConfig
    {
        public string SlotObjectNamePattern { get; set; }
        public int FreeSpinSlotMode { get; set; }
        public int FreeSpinSizesCount { get; set; }

        public string BackgroundStatesHolderName { get; set; }
        public string BackgroundDefaultState { get; set; }
        public string BackgroundFreeSpinState { get; set; }

        public string IndicatorNodeName { get; set; }
        public string Activate { get; set; }
        public string Deactivate { get; set; }
    }
}
