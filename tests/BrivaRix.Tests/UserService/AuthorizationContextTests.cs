/*
 * Checks that an authorization file in the older flat shape is read back correctly. The file is
 * written under the "authorization" name the rig's config uses. The refresh token is kept with no
 * expiry (DateTime.MaxValue) and the session token is discarded.
 */
using System;
using System.IO;
using Xunit;

namespace BrivaRix.Tests.UserService
{
    public class AuthorizationContextTests
    {
        [Fact]
        public void ASessionStoredInTheOldFormatIsMigratedAndItsSessionTokenDropped()
        {
            var storage = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(storage, "authorization"), "{\"AuthenticatorHash\":42,\"ClientType\":\"c\",\"SessionToken\":\"s\",\"RefreshToken\":\"r\"}");
            using var rig = new UserServiceRig(storageDirectory: storage);

            var context = rig.Authorization.AuthorizationContext;

            Assert.Equal((42, "c", "r", DateTime.MaxValue), (context.AuthenticatorHash, context.ClientType, context.RefreshToken.Value, context.RefreshToken.ExpirationTimeUtc));
            Assert.Null(context.SessionToken);
        }
    }
}
