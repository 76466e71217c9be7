/*
 * Builds the special item badge controls for a ChestInfo asynchronously, at Regular size unless
 * another size is given and with an optional cancellation token. A separate synchronous call
 * returns how many special items the ChestInfo has.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.BenefitIcons.SpecialItems;
using Slots.Common.API.Model.Collectibles;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon
{
    public interface IAlbumSpecialItemBadgeController
    {
        Task<List<AlbumSpecialItemBadgeUiControl>> GetSpecialItemList(
            ChestInfo chestInfo,
            SpecialItemBadgeSize badgeSize = SpecialItemBadgeSize.Regular,
            CancellationToken token = default);

        int GetSpecialItemsCount(ChestInfo chestInfo);
    }
}
