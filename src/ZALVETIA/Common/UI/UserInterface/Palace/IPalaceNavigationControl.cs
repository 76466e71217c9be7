/*
 * Enable and disable calls for the up and down navigation buttons, one call per button and state.
 */
namespace ZALVETIA.Common.UI.UserInterface.Palace
{
    public interface IPalaceNavigationControl
    {
        void EnableNavUpBtn();
        void DisableNavUpBtn();
        void EnableNavDownBtn();
        void DisableNavDownBtn();
    }
}
