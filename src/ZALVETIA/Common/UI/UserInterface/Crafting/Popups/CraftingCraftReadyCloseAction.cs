/*
 * Names the outcomes after a craft-ready popup closes; None is the zero default.
 */
namespace ZALVETIA.Common.UI.UserInterface.Crafting.Popups
{
    public enum CraftingCraftReadyCloseAction
    {
        None,
        Closed,
        OpenCraftPage,
        OpenMainPage,
    }
}
