namespace Slots.Common.Authentication.Flow
{
    public class AuthenticationState
    {
    }
}
