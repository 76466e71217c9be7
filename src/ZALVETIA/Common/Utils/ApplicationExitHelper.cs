namespace ZALVETIA.Common.Utils
{
    /// <summary>
    /// The texts of the exit prompt.
    /// </summary>
    public static class ApplicationExitHelper
    {
        public const string TitleText = "Exit";
        public const string MessageText = "Are you sure you want to exit?";
        public const string YesText = "Yes";
        public const string NoText = "No";
    }
}
