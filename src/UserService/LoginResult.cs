/*
 * Outcome of a login attempt; the constructor takes firstRegistration first, so LoginResult(false,
 * true) means a new, non-first session.
 */
namespace UserService
{
    public class LoginResult
    {
        public bool SessionCreated { get; }

        public bool FirstRegistration { get; }
        
        public LoginResult(bool firstRegistration, bool sessionCreated)
        {
            FirstRegistration = firstRegistration;
            SessionCreated = sessionCreated;

        }

    }
}
