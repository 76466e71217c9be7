/*
 * Tests RestOneConnect sign-in against a LoopbackServer that plays both the login page and the
 * token-refresh endpoint. The index page redirects to an exit page whose query is _exitQuery, and
 * /refresh answers with _refreshStatus and _refreshBody, so each test shapes the replies by
 * setting these fields before Authenticate. LoopbackBrowser follows the redirects over HTTP,
 * ClosedBrowser acts as a dismissed dialog, and MemoryStorage keeps sessions in a dictionary so
 * tests can seed it and inspect what was saved or removed.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Browser.Ng;
using Browser.Ng.Dialogs;
using global::OneConnect;
using global::OneConnect.Exceptions;
using global::OneConnect.Session;
using Xunit;

namespace BrivaRix.Tests.OneConnect
{
    public class RestOneConnectTests : IDisposable
    {
        private readonly MemoryStorage _storage = new MemoryStorage();
        private readonly LoopbackServer _server;
        /// <summary>
        /// This is the exit page's query string; its exit_code decides how the sign-in ends.
        /// </summary>
        private string _exitQuery = "exit_code=AUTHENTICATION_SUCCESS&access_token=tok1&refresh_token=ref1&expires_in=3600";
        private int _refreshStatus = 200;
        private string _refreshBody = "{\"access_token\":\"tok2\",\"expires_in\":\"3600\",\"refresh_token\":\"ref2\"}";

        public RestOneConnectTests()
        {
            // The handler reads the fields at request time, so changes a test makes before calling
            // Authenticate take effect.
            _server = new LoopbackServer(c =>
            {
                if (c.Request.Url.AbsolutePath == "/index.html")
                {
                    c.Response.Redirect("/exit.html?" + _exitQuery);
                }
                else if (c.Request.Url.AbsolutePath == "/refresh")
                {
                    LoopbackServer.Reply(c, _refreshStatus, _refreshBody);
                }
                else
                {
                    LoopbackServer.Reply(c, 404, "");
                }
            });
        }

        public void Dispose() => _server.Dispose();

        private RestOneConnect Create(IBrowserPlatformServices browser = null)
        {
            var settings = new OneConnectSettings(_server.Url, "client", "android", _server.Url + "/refresh", "en");
            return new RestOneConnect(settings, _storage, browser ?? new LoopbackBrowser());
        }

        [Fact]
        public async Task SignsInThroughTheBrowserAndKeepsTheSession()
        {
            var id = await Create().Authenticate();

            Assert.Equal("tok1", id.Token);
            Assert.Equal("ref1", _storage.TryLoad("OneStorage").RefreshToken);
            // The first request is the browser loading the index page. Only the prefix is compared
            // because the test does not fix the value of rnd.
            Assert.StartsWith("GET /index.html?client_id=client&platform=android&lang=en&rnd=", _server.Requests[0]);
        }

        [Fact]
        public async Task RefreshesAStoredSessionWithoutTheBrowser()
        {
            _storage.Save(new OneSession {StorageId = "OneStorage", AccessToken = "old", RefreshToken = "ref0", ExpirationTime = DateTime.Now.AddHours(1)});

            // ClosedBrowser would fail any sign-in, so this passes only if the stored session is
            // refreshed without the dialog; the server saw just the refresh POST.
            var id = await Create(new ClosedBrowser()).Authenticate();

            Assert.Equal("tok2", id.Token);
            Assert.Equal("ref2", _storage.TryLoad("OneStorage").RefreshToken);
            Assert.Equal(new[] {"POST /refresh?grant_type=refresh_token&client_id=client&refresh_token=ref0"}, _server.Requests);
        }

        [Fact]
        public async Task ABannedAccountDropsTheSession()
        {
            _storage.Save(new OneSession {StorageId = "OneStorage", RefreshToken = "ref0"});
            _refreshStatus = 400;
            _refreshBody = "{\"error\":\"account_banned\",\"error_description\":\"cheating\"}";

            // The refresh error "account_banned" comes back as the code "ACCOUNT_BANNED" together
            // with its description, and the stored session is removed.
            var e = await Assert.ThrowsAsync<OneConnectExitCodeException>(() => Create().Authenticate());

            Assert.Equal("ACCOUNT_BANNED", e.Code);
            Assert.Equal("cheating", e.Description);
            Assert.Null(_storage.TryLoad("OneStorage"));
        }

        [Fact]
        public async Task ARefusedRefreshSignsInAgain()
        {
            _storage.Save(new OneSession {StorageId = "OneStorage", RefreshToken = "revoked"});
            _refreshStatus = 400;
            _refreshBody = "{\"error\":\"invalid_grant\"}";

            // invalid_grant does not end sign-in: Authenticate falls back to the browser and gets
            // tok1 from the exit page.
            var id = await Create().Authenticate();

            Assert.Equal("tok1", id.Token);
        }

        [Fact]
        public async Task ClosingTheDialogOrAnUnknownExitIsAnError()
        {
            // A null dialog result counts as the user closing the dialog.
            await Assert.ThrowsAsync<OneConnectUserCanceledException>(() => Create(new ClosedBrowser()).Authenticate());

            _exitQuery = "exit_code=SOMETHING_NEW";
            var e = await Assert.ThrowsAsync<UnknownErrorException>(() => Create().OpenCustomPage("profile", "x"));
            Assert.Equal("SOMETHING_NEW", e.Query["exit_code"]);
        }

        /// <summary>
        /// Loads pages from the loopback server and follows redirects until the exit page.
        /// </summary>
        private sealed class LoopbackBrowser : IBrowserPlatformServices
        {
            public async Task<string> ShowDialog(string url, BrowserDialogOptions options, Func<string, bool> isExitUrl)
            {
                using (var client = new HttpClient(new HttpClientHandler {AllowAutoRedirect = false}))
                {
                    // Auto-redirect is off, so each hop is checked against isExitUrl and the exit
                    // URL itself is never fetched. A relative Location is resolved against the
                    // current URL.
                    while (!isExitUrl(url))
                    {
                        using (var response = await client.GetAsync(url))
                        {
                            // A response without a Location ends the dialog as if it had been
                            // closed.
                            if (response.Headers.Location == null)
                                return null;
                            url = new Uri(new Uri(url), response.Headers.Location).ToString();
                        }
                    }
                    return url;
                }
            }
        }

        private sealed class ClosedBrowser : IBrowserPlatformServices
        {
            public Task<string> ShowDialog(string url, BrowserDialogOptions options, Func<string, bool> isExitUrl) => Task.FromResult<string>(null);
        }

        private sealed class MemoryStorage : ISessionStorage<OneSession>
        {
            private readonly Dictionary<string, OneSession> _sessions = new Dictionary<string, OneSession>();
            public OneSession TryLoad(string pathKey) => _sessions.TryGetValue(pathKey, out var s) ? s : null;
            /// <summary>
            /// Saving again under the same PathKey replaces the earlier session.
            /// </summary>
            public void Save(OneSession session) => _sessions[session.PathKey] = session;
            public void Remove(string pathKey) => _sessions.Remove(pathKey);
        }
    }
}
