/*
 * String helpers: joining a base URI with a relative path, and a hash of a string's characters
 * that depends only on its content, so the same text gives the same number on every run.
 */
using System;
using System.Security.Cryptography;

namespace ClientLibraries.Common.Extensions 
{
    public static class StringExtensions
    {
        public static string CombineUriToString(this string baseUri, string relativeUrl)
        {
            if (baseUri == null) throw new ArgumentNullException(nameof(baseUri));
            if (relativeUrl == null) throw new ArgumentNullException(nameof(relativeUrl));

            return $@"{baseUri.TrimEnd('/')}/{relativeUrl.TrimStart('/')}";
        }

        public static int GetPersistentHash(this string str)
        {
            if (str == null) throw new ArgumentNullException(nameof(str));
            
            unchecked
            {
                int hash1 = (5381 << 16) + 5381;
                int hash2 = hash1;

                // Characters are consumed in pairs, even indexes into hash1 and odd ones into
                // hash2; "abc" feeds 'a' and 'c' to hash1 and 'b' to hash2.
                for (var index = 0; index < str.Length; index += 2)
                {
                    hash1 = ((hash1 << 5) + hash1) ^ str[index];

                    // An odd-length string has no partner for its last character, so the loop
                    // stops before reading past the end.
                    if (index == str.Length - 1)
                        break;

                    hash2 = ((hash2 << 5) + hash2) ^ str[index + 1];
                }

                return hash1 + (hash2 * 1566083941);
            }
        }
    }
}
