/*
 * Checks how the user-service API clients turn error replies into exceptions. A reply with the
 * service's code, message and incident-id shape becomes the exception tied to that code, carrying
 * the calling method, code, incident id and HTTP status. A reply body of any other shape gives
 * only ApiResponseException.
 */
using System.Threading;
using System.Threading.Tasks;
using BrivaRix.Tests.ClientLibraries;
using GartaVan;
using Melretix.Api.Exceptions;
using Telrania.Serialization;
using UserService.API;
using UserService.API.Exceptions;
using UserService.API.Login;
using UserService.API.Login.Models;
using UserService.API.Registration.Standalone;
using UserService.API.Registration.Standalone.Exceptions;
using Xunit;

namespace BrivaRix.Tests.UserService
{
    public class ErrorMappingTests
    {
        /// <summary>
        /// Client details that the login and refresh calls send with each request.
        /// </summary>
        private static readonly ClientInformationRequestParameters Client = new ClientInformationRequestParameters
        {
            clientType = "android-free", clientVersion = "1.0", clientLanguage = "en", timeZone = "UTC+00:00",
            platformType = "android", containerType = "native", marketType = "google"
        };

        [Fact]
        public async Task ServiceErrorCodesBecomeTheirOwnExceptions()
        {
            // The login path gets 403 with code 10102 and every other path gets 400 with -186002;
            // each code maps to its own exception type.
            using var server = new LoopbackServer(r => r.PathAndQuery.Contains("login")
                ? UserServiceRig.Error(403, 10102)
                : UserServiceRig.Error(400, -186002));

            var banned = await Assert.ThrowsAsync<UserIsBannedException>(() =>
                new LoginServiceApi(server.Url, new HttpService(), new JsonDtoFormatter()).LoginAsync("lt", Client, CancellationToken.None));
            await Assert.ThrowsAsync<UserStatusInactiveException>(() =>
                new MobileUserRegistrationServiceApi(server.Url, new HttpService(), new JsonDtoFormatter()).RegistrationAndroidAsync("c", "g", "a", "ad", CancellationToken.None));

            // Error builds the incident id as "i-" plus the code, so 10102 reads back as i-10102.
            Assert.Equal(("LoginAsync", 10102, "i-10102", 403), (banned.MethodName, banned.ErrorCode, banned.IncidentId, banned.Response.StatusCode));
        }

        [Fact]
        public async Task AnErrorBodyThatIsNotTheServiceShapeGivesAPlainResponseException()
        {
            // HTML with status 503 carries no code to map, so only the status survives in the
            // exception.
            using var server = new LoopbackServer(r => LoopbackServer.Json("<html>down</html>", 503));

            var error = await Assert.ThrowsAsync<ApiResponseException>(() =>
                new LoginServiceApi(server.Url, new HttpService(), new JsonDtoFormatter()).RefreshAsync("rt", Client, CancellationToken.None));

            Assert.Equal(503, error.Response.StatusCode);
        }
    }
}
