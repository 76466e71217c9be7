using Slots.Common.Authentication.Model;

namespace Slots.Common.Authentication.Flow
{
    /// <summary>
    /// How the player is signed in: the credential kind and its id (social network id, or none for a guest).
    /// </summary>
    public class AuthenticationState
    {
        public CredentialType CredentialType { get; set; }
        public string CredentialId { get; set; }
    }
}
