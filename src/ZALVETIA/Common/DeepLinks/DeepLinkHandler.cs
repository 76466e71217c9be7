using Slots.Common.DeepLinks;
using Slots.Common.DeviceInfo;

namespace ZALVETIA.Common.DeepLinks
{
    /// <summary>
    /// Keeps the link the game was last opened with, in memory and in the user settings, where it
    /// outlives the launch.
    /// </summary>
    public class DeepLinkHandler : IDeepLinkHandler
    {
        public const string LastLinkKey = "LastDeepLink";

        private readonly IKeyValueStorage _userSettings;

        public DeepLinkHandler(IKeyValueStorage userSettings)
        {
            _userSettings = userSettings;
        }

        public DeepLinkData LastLink { get; protected set; }

        public virtual void HandleLink(DeepLinkData link)
        {
            LastLink = link;
            _userSettings.Put(LastLinkKey, link.Link);
        }

        /// <summary>
        /// A link keeps the type of the link before it; the first link's type is unknown.
        /// </summary>
        protected LinkType GetLinkType()
        {
            return LastLink?.LinkType ?? LinkType.Unknown;
        }
    }
}
