/*
 * Modes of the login screen: loading, a generic login, or a provider-specific login.
 */
namespace ZALVETIA.Common.UserInterface
{
    public enum LoginScreenMode
    {
        Loading,
        Login,
        AppleLogin,
        FacebookLogin,
        OneConnectLogin
    }
}
