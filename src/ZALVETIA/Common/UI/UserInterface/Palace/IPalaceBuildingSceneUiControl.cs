
/*
 * Four synchronous calls that show or hide clouds, separately for the top and the bottom.
 */
namespace ZALVETIA.Common.UI.UserInterface.Palace
{
    public interface IPalaceBuildingSceneUiControl
    {
        void ShowTopClouds();
        void ShowBottomClouds();
        void HideTopClouds();
        void HideBottomClouds();
    }
}
