/*
 * Album walkthrough actions provider that also takes a long reward.
 */
using ZALVETIA.Common.UI.UserInterface.WalkthroughCommon;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.Walkthrough
{
    public interface IAlbumWalkthroughScreen : IWalkthroughActionsProvider
    {
        void SetReward(long reward);
    }
}
