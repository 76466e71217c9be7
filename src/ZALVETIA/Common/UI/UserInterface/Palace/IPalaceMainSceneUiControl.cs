/*
 * Awaitable show and hide of full-screen clouds; neither call takes a cancellation token.
 */
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.Palace
{
    public interface IPalaceMainSceneUiControl
    {
        Task ShowFullScreenClouds();
        Task HideFullScreenClouds();
    }
}
