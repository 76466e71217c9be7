namespace Slots.Common.DeepLinks
{
    /// <summary>
    /// Takes the links the game is opened with (push notifications, Facebook, Appboy).
    /// </summary>
    public interface IDeepLinkHandler
    {
        /// <summary>The link the game was last opened with, or null.</summary>
        DeepLinkData LastLink { get; }

        void HandleLink(DeepLinkData link);
    }
}
