namespace TelmeRia.Shared.Slot.SlotCommon.Slot276
{
    /// <summary>
    /// Dracula's feature: the waits after his transformation and after his message, how long a bat
    /// flies, and the wild icon a bat turns into.
    /// </summary>
    public class Slot276DraculaConfig : Slot276FeatureConfig, ISlot276DraculaConfig
    {
        public int DelayAfterDraculaTransform { get; set; }

        public int DelayAfterShowMessage { get; set; }

        public int FlightBatDuration { get; set; }

        public int IdWildBatTurn { get; set; }
    }
}
