/*
 * Top panel element whose reward upgrade runs asynchronously and can be cancelled.
 */
using System.Threading;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.RomanRiddle.TopPanel
{
    public interface ITopPanelBingoBoardUpgradable
    {
        Task UpgradeTopPanelRewardAsync(CancellationToken cancellationToken);
    }
}
