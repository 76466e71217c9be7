/*
 * A token string with its UTC expiry. IsValid compares against the clock on each read, so it turns
 * false without any update.
 */
using System;

namespace UserService.API.Login.Models
{
    public class Token
    {
        public readonly string Value;
        public readonly DateTime ExpirationTimeUtc;

        public Token(string value, DateTime expirationTimeUtc)
        {
            Value = value;
            ExpirationTimeUtc = expirationTimeUtc;
        }

        public bool IsValid => ExpirationTimeUtc > DateTime.UtcNow;
    }
}
