/*
 * Exercises the automation HTTP commands end to end against a live scene. The constructor builds a
 * V3 lobby holding a touchable Play button and a V2 table holding a Deal button. It starts the
 * game, ticks it every 16 ms on a background task until Dispose cancels, and serves the scene
 * through a plugin on a loopback port. Each test sends a request through Call and checks the
 * status, the JSON body and the touch counters that the buttons increment. Serve can be called
 * again inside a test to swap in another plugin, which replaces both the server and the client.
 */
extern alias httpserver;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using AutomationApi.Migration.V3.Plugins;
using AutomationApi.V2.Plugins;
using AutomationApi.V3.Plugins;
using httpserver::HttpServer;
using httpserver::HttpServer.AutomationApi.Plugins;
using Monosyne;
using Monosyne.Events;
using Monosyne.Platform.Android;
using Monosyne.Scene.V2;
using Monosyne.Scene.V2.Widgets;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BrivaRix.Tests.Automation
{
    /// <summary>
    /// A lobby with a Play button (V3) and a table with a Deal button (V2) on the game's platform, built through the engine stand-in and served by the parts' plugin on a free
    /// loopback port while the game runs its frames; each command is called with HttpClient.
    /// </summary>
    public sealed class AutomationApiTests : IDisposable
    {
        /// <summary>
        /// An XPath query parameter that selects the Play button by Id. Tests append further path
        /// steps to it or put other parameters before it, joined with &amp;.
        /// </summary>
        private const string Play = "searchQuery=//Button[@Id='Play']";
        private readonly Game _game = new Game(new AndroidPlatform(null, new AndroidPlatformOptions()));
        private readonly ButtonNode _play;
        /// <summary>
        /// Dispose cancels this token source, which ends the tick loop started in the constructor.
        /// </summary>
        private readonly CancellationTokenSource _frames = new CancellationTokenSource();
        private LoopbackHttpServer _server;
        private HttpClient _client;
        /// <summary>
        /// Counts touches seen by the V3 Play button, while _dealTouches counts touch events posted
        /// to the V2 Deal button's state machine. Handlers increment both with Interlocked, and
        /// asserts read them after each request returns.
        /// </summary>
        private int _touches;
        private int _dealTouches;

        public AutomationApiTests()
        {
            var lobby = new ControlNode(_game) { Id = "Lobby" };
            // Play covers x 0 to 200 and Deal starts at x 300, so the two touchable areas do not
            // overlap. The V2 test relies on this when it expects Play to stay untouched after
            // clicking Deal.
            _play = new ButtonNode(_game) { Id = "Play", TouchableArea = new Rectangle(0, 0, 200, 100) };
            _play.TouchEvent += (node, touch) => Interlocked.Increment(ref _touches);
            lobby.Add(_play);
            _game.Add(lobby);
            var table = new SceneObject(_game) { Id = "Table" };
            var deal = new AbstractButton(_game) { Id = "Deal", IsTouchable = true, TouchableArea = new Rectangle(300, 0, 200, 100) };
            // Only AbstractTouchEvent posts are counted, so other state machine events leave the
            // counter unchanged.
            deal.StateMachine.EventPosted += e => { if (e is AbstractTouchEvent) Interlocked.Increment(ref _dealTouches); };
            table.AddChild(deal);
            _game.Add(table);
            // Starts the game, then ticks it by 16 ms about every 16 ms of real time until _frames
            // is cancelled. This keeps frames running while the server handles commands.
            _game.Run();
            Task.Run(async () =>
            {
                while (!_frames.IsCancellationRequested)
                {
                    _game.Tick(TimeSpan.FromMilliseconds(16));
                    await Task.Delay(16);
                }
            });
            // The V3 plugin is served by default; tests that need the V2 or migration plugin call
            // Serve again.
            Serve(new MonosyneTestPluginV3(_game));
        }

        public void Dispose()
        {
            // Cancelling ends the tick loop at its next check of the token; the server is stopped
            // afterwards.
            _frames.Cancel();
            _server.Stop();
        }

        private void Serve(ITestPlugin plugin)
        {
            // Stops any earlier server so that only the newly given plugin answers. On the first
            // call _server is still null, so nothing is stopped.
            _server?.Stop();
            // Port 0 makes the OS pick a free loopback port. The probe is stopped right away so
            // the server can bind that same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();
            _server = new LoopbackHttpServer(port);
            _server.AddPlugin(plugin);
            _server.Start();
            // A new client is created for each server so that its base address follows the new
            // port.
            _client = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{port}") };
        }

        /// <summary>
        /// Sends one request and parses the whole body as JSON whatever the status. Error replies
        /// are therefore returned for asserting rather than thrown, but a body that is not JSON
        /// makes JToken.Parse throw.
        /// </summary>
        private async Task<(HttpStatusCode, JToken)> Call(HttpMethod method, string url)
        {
            var response = await _client.SendAsync(new HttpRequestMessage(method, url));
            return (response.StatusCode, JToken.Parse(await response.Content.ReadAsStringAsync()));
        }

        [Fact]
        public async Task Elements_answer_the_nodes_the_xpath_selects()
        {
            var (status, body) = await Call(HttpMethod.Get, "/elements?" + Play);

            Assert.Equal(HttpStatusCode.OK, status);
            var play = Assert.Single((JArray) body);
            Assert.Equal("Play", (string) play["id"]);
            Assert.Equal("Button", (string) play["type"]);
            Assert.True((bool) play["touchable"]);
        }

        [Fact]
        public async Task An_attribute_step_back_up_answers_its_own_element()
        {
            // The /@Id/.. suffix steps into the Id attribute and back up to its parent, which must
            // be the same single button.
            var (_, body) = await Call(HttpMethod.Get, "/elements?" + Play + "/@Id/..");

            Assert.Equal("Play", (string) Assert.Single((JArray) body)["id"]);
        }

        [Fact]
        public async Task Elements_tree_answers_the_scene_from_the_game_down()
        {
            var (_, tree) = await Call(HttpMethod.Get, "/elements-tree");

            Assert.Equal("Game", (string) tree["type"]);
            Assert.Equal("Lobby", (string) tree["children"][0]["id"]);
            Assert.Equal("Play", (string) tree["children"][0]["children"][0]["id"]);
        }

        [Theory]
        [InlineData("/element/click?" + Play)]
        [InlineData("/element/longClick?" + Play)]
        [InlineData("/element/swipe?direction=LeftToRight&" + Play)]
        [InlineData("/element/drag?direction=UpToBottom&distance=50&" + Play)]
        public async Task A_gesture_reaches_the_node_it_names(string url)
        {
            // Every gesture in the theory must reach Play with at least two touch events; extra
            // parameters are placed before searchQuery.
            var (status, body) = await Call(HttpMethod.Post, url);

            Assert.Equal(HttpStatusCode.OK, status);
            Assert.Equal("OK", (string) body["message"]);
            Assert.True(_touches >= 2);
        }

        [Fact]
        public async Task A_swipe_reaches_a_node_placed_off_the_origin()
        {
            // Moving the lobby down by 400 checks that the swipe targets the button where it is
            // placed, not its touchable area measured from the origin.
            _play.Parent.TransformModel.PositionY = 400;

            var (status, _) = await Call(HttpMethod.Post, "/element/swipe?direction=LeftToRight&" + Play);

            Assert.Equal(HttpStatusCode.OK, status);
            Assert.True(_touches >= 2);
        }

        [Fact]
        public async Task A_gesture_on_no_element_fails_and_touches_nothing()
        {
            // No Button has Id Spin, so the command answers 500 with a message naming zero
            // matches, and no touch is sent.
            var (status, body) = await Call(HttpMethod.Post, "/element/click?searchQuery=//Button[@Id='Spin']");

            Assert.Equal(HttpStatusCode.InternalServerError, status);
            Assert.Contains("found 0 elements", (string) body["message"]);
            Assert.Equal(0, _touches);
        }

        [Fact]
        public async Task A_drag_without_a_whole_distance_is_refused()
        {
            // The distance must be a whole number. 12.5 is refused with 400, and Play receives no
            // touch.
            var (status, _) = await Call(HttpMethod.Post, "/element/drag?direction=LeftToRight&distance=12.5&" + Play);

            Assert.Equal(HttpStatusCode.BadRequest, status);
            Assert.Equal(0, _touches);
        }

        [Fact]
        public async Task Patch_hides_the_element()
        {
            var (status, _) = await Call(HttpMethod.Patch, "/element?newVisibleValue=false&" + Play);

            Assert.Equal(HttpStatusCode.OK, status);
            Assert.False(_play.Visible);
        }

        [Fact]
        public async Task Patch_refuses_a_visibility_that_is_not_a_bool()
        {
            // Only a boolean is accepted. "maybe" gives 400, and Play keeps its visibility.
            var (status, _) = await Call(HttpMethod.Patch, "/element?newVisibleValue=maybe&" + Play);

            Assert.Equal(HttpStatusCode.BadRequest, status);
            Assert.True(_play.Visible);
        }

        [Theory]
        [InlineData("/performance/elements?amount=3&" + Play)]
        [InlineData("/performance/elements-tree?amount=3")]
        public async Task Performance_commands_run_the_query_and_report_the_time(string url)
        {
            // The reply body is a bare JSON string rather than an object, so it is cast to string
            // directly.
            var (status, body) = await Call(HttpMethod.Get, url);

            Assert.Equal(HttpStatusCode.OK, status);
            Assert.StartsWith("Test done", (string) body);
        }

        [Fact]
        public async Task The_migration_plugin_serves_the_same_scene()
        {
            // Replaces the V3 server with the migration plugin on a new port; the same XPath must
            // still find Play.
            Serve(new EvteroTestPluginMigrationV3(_game));

            var (_, body) = await Call(HttpMethod.Get, "/elements?" + Play);

            Assert.Equal("Play", (string) Assert.Single((JArray) body)["id"]);
        }
    
        [Fact]
        public async Task The_V2_plugin_finds_and_clicks_a_V2_button()
        {
            Serve(new MonosyneTestPluginV2(_game));
            const string deal = "searchQuery=//Button[@Id='Deal']";

            var (_, body) = await Call(HttpMethod.Get, "/elements?" + deal);
            var (status, _) = await Call(HttpMethod.Post, "/element/click?" + deal);

            Assert.Equal("Deal", (string) Assert.Single((JArray) body)["id"]);
            Assert.Equal(HttpStatusCode.OK, status);
            // At least two touches on Deal and none on Play show that the click reached the V2
            // node only.
            Assert.True(_dealTouches >= 2);
            Assert.Equal(0, _touches);
        }
    }
}
