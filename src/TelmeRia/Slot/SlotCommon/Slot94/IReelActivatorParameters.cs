namespace TelmeRia.Slot.SlotCommon.Slot94
{
    /// <summary>
    /// The arguments an activator was started with (IReelAnimationActivator.Start), kept so that the
    /// same animation can be stopped later.
    /// </summary>
    public interface IReelActivatorParameters
    {
        int ReelNumber { get; }
        int IconPosition { get; }
        int IconIndex { get; }
        int AnimationNumber { get; }
    }
}
