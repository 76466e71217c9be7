namespace Slots.Common.Authentication.Model
{
    /// <summary>
    /// Asks for a new sign-in with the given kind of credential.
    /// </summary>
    public class ReloginEvent
    {
        public CredentialType CredentialType { get; }

        public ReloginEvent(CredentialType credentialType)
        {
            CredentialType = credentialType;
        }
    }
}
