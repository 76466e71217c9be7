namespace TelmeRia.Slot.Slot.Slot221
{
    /// <summary>
    /// The app-wide rule the slot 221 module reads: SkinName is the background the
    /// CustomBackgroundComponent shows in respins. The app has a single skin, so it is empty, as the
    /// same argument of Slot256/260/261's CustomBackgroundComponent.
    /// </summary>
    public static class AppRule
    {
        public const string SkinName = "";
    }
}
