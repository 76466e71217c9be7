/*
 * Checks account linking and registration through Facebook and Apple authenticators on
 * UserServiceRig. Each authenticator type uses its own connect, registration and evaluation routes
 * under the rig's "brivarix" application name. A connect is expected to be followed by
 * registration and a login as the linked account. Retryable registration errors are retried, and
 * service refusals surface as connect errors.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UserService;
using UserService.Exceptions;
using UserService.Registration.Apple.IdToken;
using UserService.Registration.Facebook.AccessToken;
using UserService.Registration.Facebook.HttpClient.Exceptions;
using UserService.Registration.Facebook.OpenId;
using UserService.Registration.Facebook.SignedRequest;
using Xunit;
using static BrivaRix.Tests.UserService.UserServiceRig;

namespace BrivaRix.Tests.UserService
{
    public class SocialRegistrationTests
    {
        private static readonly CancellationToken None = CancellationToken.None;

        [Fact]
        public async Task ConnectingAFacebookAccessTokenLinksItAndLogsInAsThatAccount()
        {
            using var rig = new UserServiceRig();
            await rig.Facade.Login(Device, None);
            // fb-free is the client type, and the login body is expected to carry it after
            // connecting.
            var facebook = new FacebookAccessToken("fb-free", "fb-token");

            await rig.Facade.Connect(facebook, None);

            var connect = rig.Last("/v2/connect/brivarix/accesstoken");
            // The connect call goes out with s-1, the session token from the device login.
            Assert.Equal(("s-1", "{\"facebookAccessToken\":\"fb-token\"}"), (connect.Headers["sessionToken"], connect.Body));
            Assert.Equal("{\"facebookAccessToken\":\"fb-token\"}", rig.Last("/facebook-user-registration-service/registration/brivarix/accesstoken").Body);
            Assert.Contains("\"clientType\":\"fb-free\"", rig.Last("/v2/login").Body);
            // The rig's authorization is expected to report a login for this Facebook
            // authenticator.
            Assert.True(rig.Authorization.IsLoggedIn(facebook));
        }

        [Fact]
        public async Task OpenIdAndSignedRequestUseTheirOwnRoutesForConnectRegistrationAndEvaluation()
        {
            using var rig = new UserServiceRig();
            await rig.Facade.Login(Device, None);

            await rig.Facade.Connect(new FacebookOpenIdAuthenticator("fb", "oid-1"), None);
            var evaluation = await rig.Facade.EvaluateConnect(new FacebookSignedRequest("fb", "sr-1"), None);

            // Default's /evaluation/ reply sets connectAvailable to true and connectType to Link.
            Assert.Equal((true, ConnectType.Link), (evaluation.ConnectAvailable, evaluation.ConnectType));
            Assert.Equal("{\"facebookOpenIdToken\":\"oid-1\"}", rig.Last("/v2/connect/brivarix/openid").Body);
            Assert.Equal("{\"facebookOpenIdToken\":\"oid-1\"}", rig.Last("/registration/brivarix/openid").Body);
            // Evaluation sends the signed request as a query parameter rather than in a body.
            Assert.EndsWith("/evaluation/signedrequest?facebookSignedRequest=sr-1", rig.Last("/evaluation/signedrequest").PathAndQuery);
        }

        [Fact]
        public async Task AFacebookApiErrorIsRetriedAndAServiceRefusalBecomesAConnectError()
        {
            var registrations = 0;
            // The first access-token registration gets 502 with code 10103 and later ones succeed;
            // the signed-request connect always gets 409 with 10104.
            using var rig = new UserServiceRig(r =>
                r.PathAndQuery.EndsWith("/registration/brivarix/accesstoken") && ++registrations == 1 ? Error(502, 10103)
                : r.PathAndQuery.EndsWith("/v2/connect/brivarix/signedrequest") ? Error(409, 10104)
                : Default(r));

            // With no stored session, logging in with a Facebook token goes through the
            // access-token registration, which the rig wraps in a retry decorator.
            Assert.True(await rig.Facade.Login(new FacebookAccessToken("fb", "t"), None));
            var error = await Assert.ThrowsAsync<AccountConnectUnavailableException>(() => rig.Facade.Connect(new FacebookSignedRequest("fb", "sr"), None));

            // Two registration calls mean the 502 was retried once.
            Assert.Equal(2, registrations);
            // The service's 10104 refusal is kept as the inner exception.
            Assert.IsType<ConnectedWithDifferentFacebookAccountException>(error.InnerException);
        }

        [Fact]
        public async Task AppleSignInConnectsAfterA401RefreshAndRegistersTheIdentityToken()
        {
            var connects = 0;
            // Only the first identity-token connect gets 401.
            using var rig = new UserServiceRig(r => r.PathAndQuery.Contains("/connect/brivarix/identitytoken") && ++connects == 1 ? Error(401, 10101) : Default(r));
            await rig.Facade.Login(Device, None);

            await rig.Facade.Connect(new AppleIdToken("apple-free", "id-1"), None);

            var connectCalls = rig.Server.Requests.Where(r => r.PathAndQuery.EndsWith("/appleid-user-registration-service/connect/brivarix/identitytoken")).ToArray();
            // The repeated connect carries the refreshed session token.
            Assert.Equal(new[] { "s-1", "s-refreshed" }, connectCalls.Select(r => r.Headers["sessionToken"]));
            Assert.Equal("{\"identityToken\":\"id-1\"}", rig.Last("/appleid-user-registration-service/registration/brivarix/identitytoken").Body);
        }
    }
}
