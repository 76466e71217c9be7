/*
 * Immutable result of a registration: the login token to exchange for a session, and whether this
 * registration was the account's first.
 */
namespace UserService.Login.LoginOverRegistration.Registration
{
    public class RegistrationResult
    {
        public string LoginToken { get; }

        public bool IsFirstRegistration { get; }

        public RegistrationResult(string loginToken, bool isFirstRegistration)
        {
            LoginToken = loginToken;
            IsFirstRegistration = isFirstRegistration;
        }
    }
}
