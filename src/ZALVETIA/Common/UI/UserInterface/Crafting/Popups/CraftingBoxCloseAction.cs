/*
 * Names what happens after a crafting box popup closes; None is the zero default.
 */
namespace ZALVETIA.Common.UI.UserInterface.Crafting.Popups
{
    public enum CraftingBoxCloseAction
    {
        None,
        OpenCraftingMainPage,
        WalkthroughCollect,
    }
}
