/*
 * Manager options; AutoDownloadNextLockedOnLevelUp starts true and gates pre-queuing of the next
 * locked bundle.
 */
namespace RemoteResources
{
    public class RemoteResourceManagerSettings
    {
        public bool AutoDownloadNextLockedOnLevelUp;

        public RemoteResourceManagerSettings()
        {
            // default values for manager settings
            AutoDownloadNextLockedOnLevelUp = true;
        }
    }
}
