/*
 * Groups the result enums of the logout, reconnect, settings and why popups. Each starts with its
 * close or cancel choice, which is value 0 and so the default.
 */
namespace ZALVETIA.Common.UserInterface.Popups
{
    public enum LogoutPopupResult
    {
        Cancel,
        Logout
    }

    public enum ReconnectPopupResult
    {
        Close,
        Reconnect
    }

    public enum SettingsPopupResultType
    {
        Close,
        ConnectToFacebook,
        ConnectToOne,
        ConnectToApple,
        Logout
    }

    public enum WhyPopupResult
    {
        Close,
        ConnectToSocial
    }
}
