namespace Slots.Common.Authentication.Flow
{
    public class LoginTrackingBaseParams
    {
        public string AppFlyerId { get; set; }
        public string Carrier { get; set; }
        public long ReloadElapsed { get; set; }
        public long ResumeElapsed { get; set; }
        public string UserAgent { get; set; }

        /// <summary>
        /// The credential kind and value the login event reports; a state with no id reports an empty value.
        /// </summary>
        public CredentialParams GetCredentialParams(AuthenticationState state)
        {
            return new CredentialParams(state.CredentialType.ToString(), state.CredentialId ?? string.Empty);
        }
    }
}
