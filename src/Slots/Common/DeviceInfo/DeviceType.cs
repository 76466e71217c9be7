namespace Slots.Common.DeviceInfo
{
    /// <summary>
    /// The device's form, which picks the layout and the resource set.
    /// </summary>
    public enum DeviceType
    {
        Phone,
        Tablet
    }
}
