// Stand-in for the game's servers: one HTTP server on 127.0.0.1 that serves the routes the client calls
// (user service, login tracking, maintenance status, the lobby's games info, user status and game icons, contests, the
// machines, payments, the OneConnect sign-in) and logs each request with its answer.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServer
{
    public class LoopbackGameServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly StompBroker _stomp = new StompBroker();
        private readonly ResourceBundles _bundles = new ResourceBundles();
        private readonly OneConnectSignIn _oneConnect = new OneConnectSignIn();
        private readonly ContestGames _contests;

        /// <summary>Listens on 127.0.0.1 at the port; 0 takes a free one.</summary>
        public LoopbackGameServer(int port = 0)
        {
            Port = port != 0 ? port : FreePort();
            _listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
            Machines = new MachineGames(Games.Data);
            _contests = new ContestGames(Games.Data, DateTime.UtcNow);
        }

        public int Port { get; }

        /// <summary>The address the client's settings point at.</summary>
        public string Address => $"http://127.0.0.1:{Port}/";

        public UserAccounts Users { get; } = new UserAccounts();

        public LobbyGames Games { get; } = new LobbyGames();

        public MachineGames Machines { get; }

        public Payments Payments { get; } = new Payments();

        /// <summary>While set and ahead of now, the servers are in maintenance until then.</summary>
        public DateTime? MaintenanceUntil { get; set; }

        public Action<string> Log { get; set; } = Console.WriteLine;

        public void Start()
        {
            _listener.Start();
            Log($"GameServer: listening on {Address}");
            Task.Run(Serve);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext http;
                try
                {
                    http = await _listener.GetContextAsync();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                _ = Task.Run(() => Answer(http));
            }
        }

        private void Answer(HttpListenerContext http)
        {
            if (_stomp.Answers(http, Log) || _bundles.Answers(http, Log) || _oneConnect.Answers(http, Log)) return;
            var request = http.Request;
            Reply reply;
            try
            {
                reply = Route(request.HttpMethod, request.Url.AbsolutePath, request.Headers["sessionToken"], ReadBody(request));
            }
            catch (JsonException e)
            {
                reply = Reply.Error(400, -1, "Body is not JSON: " + e.Message);
            }

            Log($"GameServer: {request.HttpMethod} {request.Url.PathAndQuery} -> {reply.Status}");
            var bytes = reply.Image ?? Encoding.UTF8.GetBytes(reply.BodyText);
            var response = http.Response;
            response.StatusCode = reply.Status;
            response.ContentType = reply.Image != null ? "image/png" : "application/json; charset=utf-8";
            foreach (var header in reply.Headers) response.Headers[header.Key] = header.Value;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        private Reply Route(string method, string path, string sessionToken, JsonObject body)
        {
            if (method == "GET" && path.StartsWith(LobbyGames.IconsPath))
                return Games.Icon(path.Substring(LobbyGames.IconsPath.Length));
            if (path.StartsWith(MachineGames.Path))
                return Users.UserOf(sessionToken) is string user
                    ? Machines.Answer(method, path.Substring(MachineGames.Path.Length), user, body)
                    : Reply.Error(401, UserAccounts.InvalidToken, "Unknown or expired session token");
            if (path.StartsWith(Payments.Path))
                return Users.UserOf(sessionToken) is string payer
                    ? Payments.Answer(method, path.Substring(Payments.Path.Length), payer, body, Machines)
                    : Reply.Error(401, UserAccounts.InvalidToken, "Unknown or expired session token");
            if (method == "GET" && path == "/lobby-service/user-status")
                return Users.UserOf(sessionToken) is string player
                    ? Reply.Ok(Machines.Credit(player, 0))
                    : Reply.Error(401, UserAccounts.InvalidToken, "Unknown or expired session token");
            if (method == "POST" && path.StartsWith(UserAccounts.FacebookPath))
                return Users.Facebook(path.Substring(UserAccounts.FacebookPath.Length), sessionToken, body);
            if (method == "GET" && path.StartsWith(ContestsPath))
                return Contests(path.Substring(ContestsPath.Length).Trim('/'), sessionToken);
            switch (method + " " + path.TrimEnd('/'))
            {
                case "POST /mobile-user-registration-service/registration/android":
                    return Users.RegisterAndroid(body);
                case "DELETE /mobile-user-registration-service/secure/registration/android":
                    return Users.DeleteAccount(sessionToken);
                case "POST /login-service/v2/login":
                    return Users.Login(body);
                case "POST /login-service/v2/refresh":
                    return Users.Refresh(body);
                case "GET /login-service/me":
                    return Users.Me(sessionToken);
                case "POST /login-tracking-service/public/v2/track/android":
                    return Users.TrackLogin(body);
                case "GET /lobby-service/games-info":
                    return Users.HasSession(sessionToken)
                        ? Games.GamesInfo(UserAccounts.NewUserLevel)
                        : Reply.Error(401, UserAccounts.InvalidToken, "Unknown or expired session token");
                case "GET /maintenance/status":
                    return MaintenanceStatus();
            }
            return Reply.Error(404, 404, $"No route {method} {path}");
        }

        private const string ContestsPath = "/contest-service/contests";

        /// <summary>The contest service, for a user with a session.</summary>
        private Reply Contests(string rest, string sessionToken)
        {
            if (!Users.HasSession(sessionToken))
                return Reply.Error(401, UserAccounts.InvalidToken, "Unknown or expired session token");
            return _contests.Answer(rest, DateTime.UtcNow);
        }

        private Reply MaintenanceStatus()
        {
            var secondsLeft = MaintenanceUntil.HasValue ? (int) Math.Ceiling((MaintenanceUntil.Value - DateTime.UtcNow).TotalSeconds) : 0;
            return Reply.Ok(new JsonObject { ["maintenanceMode"] = secondsLeft > 0, ["secondsLeft"] = Math.Max(0, secondsLeft) });
        }

        private static JsonObject ReadBody(HttpListenerRequest request)
        {
            if (!request.HasEntityBody) return null;
            using (var reader = new StreamReader(request.InputStream, request.ContentEncoding))
            {
                var text = reader.ReadToEnd();
                return string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text) as JsonObject;
            }
        }
    }
}
