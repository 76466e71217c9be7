namespace TelmeRia.Slot.Actions
{
    /// <summary>
    /// The enum values are set explicitly, so they stay fixed if members are reordered.
    /// </summary>
    public enum BuildType
    {
        Standalone = 0,
        Sequential = 1,
        Parallel = 2,
        Series = 3
    }
}
