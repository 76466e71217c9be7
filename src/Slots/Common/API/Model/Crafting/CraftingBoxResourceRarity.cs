/*
 * Two rarity levels: Common is 0 and the default, and Legend is 1.
 */
namespace Slots.Common.API.Model.Crafting
{
    public enum CraftingBoxResourceRarity
    {
        Common,
        Legend,
    }
}
