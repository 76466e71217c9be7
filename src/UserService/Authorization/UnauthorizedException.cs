/*
 * The HTTP decorator catches this from a token refresh and returns the original 401 response.
 */
using System;

namespace UserService.Authorization
{
    public class UnauthorizedException : Exception
    {
        public UnauthorizedException(string message) : base(message) { }
    }
}
