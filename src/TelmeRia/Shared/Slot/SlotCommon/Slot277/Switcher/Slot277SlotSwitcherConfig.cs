namespace TelmeRia.Shared.Slot.SlotCommon.Slot277.Switcher
{
    /// <summary>
    /// The slot switcher of slot 277: the engines of the regular game and of free spins, the scene
    /// name pattern of each engine's slot object (formatted with the engine index) and the
    /// background states.
    /// </summary>
    public class Slot277SlotSwitcherConfig
    {
        public int RegularEngineIndex { get; set; }

        public int FreeSpinsEngineIndex { get; set; } = 1;

        public string SlotObjectNamePattern { get; set; } = "slot_{0}";

        public string BackgroundStatesHolderName { get; set; }

        public string BackgroundDefaultState { get; set; }

        public string BackgroundFreeSpinState { get; set; }
    }
}
