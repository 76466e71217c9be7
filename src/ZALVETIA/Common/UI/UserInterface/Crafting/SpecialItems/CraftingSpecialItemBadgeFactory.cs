using System.Threading;
using System.Threading.Tasks;
using Slots.Common.API.Model.Crafting;
using Slots.Common.Screen;
using ZALVETIA.Common.UI.UserInterface.BenefitIcons.SpecialItems;

namespace ZALVETIA.Common.UI.UserInterface.Crafting.SpecialItems
{
    /// <summary>
    /// The crafting badge in the look of the rarity: a legend item's badge is the special one, a common
    /// item's the regular one.
    /// </summary>
    public class CraftingSpecialItemBadgeFactory : ICraftingSpecialItemBadgeFactory
    {
        private readonly IUiControlFactory _uiControlFactory;

        public CraftingSpecialItemBadgeFactory(IUiControlFactory uiControlFactory)
        {
            _uiControlFactory = uiControlFactory;
        }

        public async Task<CraftingSpecialItemBadgeUiControl> GetSpecialItemBadgeAsync(
            CraftingBoxResourceRarity craftingBoxResourceRarity = CraftingBoxResourceRarity.Common,
            CancellationToken cancellationToken = default)
        {
            var badge = await _uiControlFactory.CreateAndInitializeAsync<CraftingSpecialItemBadgeUiControl>(cancellationToken);
            if (craftingBoxResourceRarity == CraftingBoxResourceRarity.Legend)
                badge.ItemCrafting_Special();
            else
                badge.ItemCrafting_Regular();
            return badge;
        }
    }
}
