namespace Slots.Common.Utils
{
    /// <summary>
    /// Content paths, written with '/': "bonus/round1/scene.object" is in the folder "bonus/round1".
    /// </summary>
    public static class PathUtils
    {
        /// <summary>The folder part of the path; empty for a name with no folder.</summary>
        public static string GetFolderPath(string path)
        {
            var end = path.LastIndexOfAny(new[] {'/', '\\'});
            return end < 0 ? string.Empty : path.Substring(0, end);
        }
    }
}
