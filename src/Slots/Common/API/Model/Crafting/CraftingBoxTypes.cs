/*
 * Names the crafting box kinds in alphabetical order. Numbers follow declared order, so a name
 * added mid-list renumbers the later ones.
 */
namespace Slots.Common.API.Model.Crafting
{
    public enum CraftingBoxTypes
    {
        Black,
        Christmas,
        Chunky,
        Crave,
        Deluxe,
        Elite,
        Jumbo,
        Large,
        Luxe,
        Memorial,
        Small,
        Special,
        Supreme,
        Sweet,
        ThanksGiving,
        Ultimate,
    }
}
