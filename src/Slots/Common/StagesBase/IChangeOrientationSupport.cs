namespace Slots.Common.StagesBase
{
    /// <summary>
    /// A view that says how it is laid out when the device is in portrait.
    /// </summary>
    public interface IChangeOrientationSupport
    {
        OrientationInPortrait OrientationInPortrait { get; }
    }
}
