namespace Slots.Common.Content
{
    public static class FileUtils
    {
        /// <summary>The app's private folder, which the platform sets at start.</summary>
        public static string PersonalFolder { get; set; }
    }
}
