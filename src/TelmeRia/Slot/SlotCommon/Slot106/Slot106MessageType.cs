namespace TelmeRia.Slot.SlotCommon.Slot106
{
    /// <summary>
    /// The wheel messages a minigame sends as its round's MessageResult (ProgressiveMiniGame166 casts them). This build's
    /// values (no file gives them): past the engine's own results, so they run no executor element of another result.
    /// </summary>
    public enum Slot106MessageType
    {
        StartWheelAnimation = 1000,
        StopWheelAnimation
    }
}
