/*
 * Pairs a token string with a nonce, and both default to null.
 */
namespace Facebook.Common.Model
{
    public struct AuthToken
    {
        public string Token;
        public string Nonce;
    }
}
