/*
 * Declares an async factory for special item badges; both arguments are optional, so a bare call
 * asks for a Common rarity badge with no cancellation.
 */
using System.Threading;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.Crafting.SpecialItems
{
    public interface ICraftingSpecialItemBadgeFactory
    {
        Task<UserInterface.BenefitIcons.SpecialItems.CraftingSpecialItemBadgeUiControl> GetSpecialItemBadgeAsync(Slots.Common.API.Model.Crafting.CraftingBoxResourceRarity craftingBoxResourceRarity = Slots.Common.API.Model.Crafting.CraftingBoxResourceRarity.Common, CancellationToken cancellationToken = default);
    }
}
