/*
 * Runs the whole login flow of UserServiceRig and asserts on the requests its server recorded.
 * First login goes through device registration, login and installation tracking. After a restart
 * the stored session is refreshed, and a rejected refresh falls back to registration. A 401
 * triggers one refresh and one repeat. Tracking failures go only to the observer, and
 * session-bound calls are refused without a session.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using UserService.API;
using Xunit;
using static BrivaRix.Tests.UserService.UserServiceRig;

namespace BrivaRix.Tests.UserService
{
    public class LoginTests
    {
        private static readonly CancellationToken None = CancellationToken.None;

        [Fact]
        public async Task FirstLoginRegistersTheDeviceLogsInTracksAndServesUserInfo()
        {
            using var rig = new UserServiceRig();

            // Login returns true here, where the flow registered; the restart test expects false
            // when a stored session was refreshed instead.
            Assert.True(await rig.Facade.Login(Device, None));
            // A null result on Tracked means the observer's success callback ran.
            Assert.Null(await rig.Tracked.Task);
            var user = await rig.Facade.GetUserInfoAsync(None);

            Assert.Equal("u-1", user.userId);
            Assert.Equal(new[]
            {
                "POST /mobile-user-registration-service/registration/android", "POST /login-service/v2/login",
                "POST /login-tracking-service/public/v2/track/android", "GET /login-service/me"
            }, rig.Calls);
            // a-1 and ad-1 are the rig's fixed Android id and advertising id.
            Assert.Contains("\"androidId\":\"a-1\",\"idForAdvertiser\":\"ad-1\"", rig.Last("/registration/android").Body);
            Assert.Contains("\"loginToken\":\"lt-1\"", rig.Last("/v2/login").Body);
            // AndroidDevice.GetImei throws, and the tracking body is expected to carry null for it
            // rather than the call failing.
            Assert.Contains("\"imei\":null", rig.Last("/track/android").Body);
            // s-1 is the session token from the /v2/login reply.
            Assert.Equal("s-1", rig.Last("/me").Headers["sessionToken"]);
        }

        [Fact]
        public async Task AfterARestartTheStoredSessionIsRefreshedInsteadOfRegistering()
        {
            string storage;
            using (var first = new UserServiceRig())
            {
                await first.Facade.Login(Device, None);
                // Disposing the first rig stops only its server; the storage directory and its
                // saved session remain for the next rig.
                storage = first.StorageDirectory;
            }

            using var rig = new UserServiceRig(storageDirectory: storage);

            Assert.False(await rig.Facade.Login(Device, None));
            Assert.Equal("POST /login-service/v2/refresh", rig.Calls[0]);
            // r-1 is the refresh token saved from the first rig's login.
            Assert.Contains("\"refreshToken\":\"r-1\"", rig.Last("/v2/refresh").Body);
            Assert.Equal("s-refreshed", rig.Authorization.AuthorizationContext.SessionToken.Value);
        }

        [Fact]
        public async Task ARejectedRefreshTokenFallsBackToLoginOverRegistration()
        {
            using var first = new UserServiceRig();
            await first.Facade.Login(Device, None);
            // Only the refresh route is refused, with code 10104; every other path replies as
            // usual.
            using var rig = new UserServiceRig(r => r.PathAndQuery.EndsWith("/v2/refresh") ? Error(400, 10104) : Default(r), first.StorageDirectory);

            Assert.True(await rig.Facade.Login(Device, None));
            // Exactly one refresh call comes before registration, so this refusal is not retried.
            Assert.Equal(new[] { "POST /login-service/v2/refresh", "POST /mobile-user-registration-service/registration/android", "POST /login-service/v2/login" }, rig.Calls[..3]);
        }

        [Fact]
        public async Task A401RefreshesTheSessionTokenAndRepeatsTheCallOnce()
        {
            var meCalls = 0;
            using var rig = new UserServiceRig(r => r.PathAndQuery.EndsWith("/me") && ++meCalls == 1 ? Error(401, 1) : Default(r));
            await rig.Facade.Login(Device, None);
            // Waiting for the tracking outcome puts the track request among the first three calls.
            // The slice from index 3 then starts at the user-info call.
            await rig.Tracked.Task;

            await rig.Facade.GetUserInfoAsync(None);
            await rig.Facade.ConnectExternalUser("ext-7", None);

            // Only the first /me gets 401, followed by one refresh and one repeat.
            Assert.Equal(new[] { "GET /login-service/me", "POST /login-service/v2/refresh", "GET /login-service/me", "POST /external-user-registration-service/public/connect" }, rig.Calls[3..]);
            Assert.Equal("s-refreshed", rig.Last("/me").Headers["sessionToken"]);
            Assert.Equal("{\"externalId\":\"ext-7\"}", rig.Last("/public/connect").Body);
        }

        [Fact]
        public async Task AFailedInstallationTrackingGoesToTheObserverNotTheLogin()
        {
            using var rig = new UserServiceRig(r => r.PathAndQuery.Contains("/track/") ? Error(500, 10999) : Default(r));

            Assert.True(await rig.Facade.Login(Device, None));

            // The 500 on the track route reaches the observer as UserServiceApiException, while
            // the login itself still succeeds.
            Assert.IsAssignableFrom<UserServiceApiException>(await rig.Tracked.Task);
            Assert.True(rig.Authorization.IsLoggedIn());
        }

        [Fact]
        public async Task CallsThatNeedASessionRefuseWithoutOne()
        {
            using var rig = new UserServiceRig();

            await Assert.ThrowsAsync<InvalidOperationException>(() => rig.Facade.GetUserInfoAsync(None));
            // The refusal happens before any request is sent.
            Assert.Empty(rig.Calls);
        }
    }
}
