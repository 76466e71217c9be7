namespace Slots.Common.Notifications.Local
{
    public static class CustomMessageSizeExtensions
    {
        /// <summary>The name of the layout resource for the size (resource names are lower case).</summary>
        public static string String(this CustomMessageSize size)
        {
            return size.ToString().ToLowerInvariant();
        }
    }
}
