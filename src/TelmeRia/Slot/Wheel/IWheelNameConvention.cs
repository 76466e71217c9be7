namespace TelmeRia.Slot.Wheel
{
    /// <summary>
    /// The names of a wheel's nodes in its scene: the wheel itself, and the patterns ({0} the
    /// sector's number) of its sectors and of their texts.
    /// </summary>
    public interface IWheelNameConvention
    {
        string WheelName { get; }

        string WheelSectorPattern { get; }

        string WheelSectorTextName { get; }
    }
}
