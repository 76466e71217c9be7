namespace Slots.Common.Screen
{
    /// <summary>
    /// How the device is held.
    /// </summary>
    public enum GameOrientation
    {
        Landscape,
        Portrait
    }
}
