using System.Threading;
using System.Threading.Tasks;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UserInterface.GameIconFactory.Common
{
    /// <summary>
    /// The images of the lobby's machine icons, regular and big (featured), by slot id; null when the image
    /// could not be had.
    /// </summary>
    public class IconImageProvider
    {
        private readonly GameIconRemoteController _remoteController;

        public IconImageProvider(GameIconRemoteController remoteController)
        {
            _remoteController = remoteController;
        }

        public Task<AbstractNode> GetIconImageAsync(int slotId, CancellationToken token)
        {
            return _remoteController.GetMachineIcon(slotId, token);
        }

        /// <summary>A featured icon shows the machine's image in the big frame.</summary>
        public Task<AbstractNode> GetBigIconImageAsync(int slotId, CancellationToken token)
        {
            return _remoteController.GetMachineIcon(slotId, token);
        }
    }
}
