/*
 * Builds one special item badge control asynchronously; by default it uses Regular size and no
 * cancellation.
 */
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.BenefitIcons.SpecialItems;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon
{
    public interface IAlbumSpecialItemBadgeFactory
    {
        Task<AlbumSpecialItemBadgeUiControl> GetSpecialItemAsync(
            SpecialItemBadgeSize badgeSize = SpecialItemBadgeSize.Regular,
            CancellationToken token = default);
    }
}
