/*
 * Exposes an IconOverlay setting for collectibles icons.
 */
using ZALVETIA.Common.UserInterface.GameIconFactory;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon
{
    public interface ICollectiblesIconSettings
    {
        IconOverlay IconOverlay { get; }
    }
}
