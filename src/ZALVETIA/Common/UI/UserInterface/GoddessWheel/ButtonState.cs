/*
 * Lists the five states of the goddess wheel button, starting with Loading.
 */
namespace ZALVETIA.Common.UI.UserInterface.GoddessWheel
{
    public enum ButtonState
    {
        Loading,
        Active,
        Timer,
        Maintenance,
        Disabled
    }
}
