namespace TelmeRia.Shared.Slot.WalkingIcons
{
    /// <summary>
    /// Keys for extra data; each value equals its own name through nameof.
    /// </summary>
    public static class WalkingIconsConstants
    {
        /// <summary>
        /// Constant for extra data
        /// </summary>
        public const string IsWalkingIcons = nameof(IsWalkingIcons);
        /// <summary>
        /// Constant for extra data
        /// </summary>
        public const string IsWalkingIconsStick = nameof(IsWalkingIconsStick);
    }
}
