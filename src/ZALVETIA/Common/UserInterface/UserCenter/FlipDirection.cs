/*
 * Page flip directions; None is value 0 and the default. IUserCenterScrollArea.GetPageOffset takes
 * one.
 */
namespace ZALVETIA.Common.UserInterface.UserCenter
{
    public enum FlipDirection
    {
        None,
        Left,
        Right
    }
}
