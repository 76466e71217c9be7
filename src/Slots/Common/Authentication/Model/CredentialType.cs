/*
 * Lists credential kinds; Apple is 0, so an unset CredentialType reads as Apple.
 */
namespace Slots.Common.Authentication.Model
{
    public enum CredentialType
    {
        Apple,
        Facebook,
        Guest,
        OneConnect,
    }
}
