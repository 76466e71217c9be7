/*
 * An immutable pair of credential type and value strings, both set once in the constructor and
 * exposed read-only.
 */
namespace Slots.Common.Authentication.Flow
{
    public class CredentialParams
    {
        public CredentialParams(string credentialType, string credentialValue)
        {
            CredentialType = credentialType;
            CredentialValue = credentialValue;
        }

        public string CredentialType { get; }
        public string CredentialValue { get; }
    }
}
