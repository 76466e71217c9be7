// Stand-in for the game's user service: registers devices and Facebook access tokens, links a token to a session's
// user, logs them in with the login token it handed out, refreshes sessions, tells who a session belongs to and
// deletes a session's account; everything is kept in memory for the server's life.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class UserAccounts
    {
        /// <summary>Lifetimes sent in the login answer's TTL headers, in seconds.</summary>
        public const int SessionTtlSeconds = 3600;
        public const int RefreshTtlSeconds = 30 * 24 * 3600;

        /// <summary>The level every user has: the stand-in keeps no progress.</summary>
        public const int NewUserLevel = 1;

        // Error codes the client's user-service API maps to its exceptions.
        public const int InvalidToken = 10104;
        private const int CouldNotGenerateDeviceId = -186005;
        private const int FailedToParseFacebookToken = 10100;
        private const int CredentialAlreadyLinked = 20103;

        /// <summary>The Facebook user-registration service: registration/{app}/accesstoken, v2/connect/{app}/accesstoken.</summary>
        public const string FacebookPath = "/facebook-user-registration-service/";
        private const int InvalidRequest = -1;

        private static readonly string[] ClientFields =
            { "clientType", "clientVersion", "clientLanguage", "timeZone", "platformType", "containerType", "marketType" };

        private readonly object _lock = new object();
        private readonly Dictionary<string, User> _usersByCredential = new Dictionary<string, User>();
        private readonly Dictionary<string, User> _loginTokens = new Dictionary<string, User>();
        private readonly Dictionary<string, Session> _sessions = new Dictionary<string, Session>();
        private readonly Dictionary<string, Session> _refreshTokens = new Dictionary<string, Session>();

        /// <summary>
        /// A device is known by its client type and ids: the first registration makes a user, a later one finds it.
        /// Either way a new login token is handed out.
        /// </summary>
        public Reply RegisterAndroid(JsonObject body)
        {
            var guid = Text(body, "guid");
            var androidId = Text(body, "androidId");
            if (string.IsNullOrEmpty(guid) && string.IsNullOrEmpty(androidId))
                return Reply.Error(400, CouldNotGenerateDeviceId, "Neither guid nor androidId was sent");

            lock (_lock)
            {
                var deviceKey = $"android|{Text(body, "clientTypeName")}|{guid}|{androidId}";
                var first = !_usersByCredential.TryGetValue(deviceKey, out var user);
                if (first)
                {
                    user = new User(Guid.NewGuid().ToString("N"), "ANDROID", androidId ?? guid);
                    _usersByCredential.Add(deviceKey, user);
                }

                var loginToken = NewToken();
                _loginTokens.Add(loginToken, user);
                return Reply.Ok(new JsonObject { ["loginToken"] = loginToken, ["firstRegistration"] = first });
            }
        }

        /// <summary>
        /// A Facebook access token is a credential of its application, as a device's ids are: its first registration
        /// makes a Facebook user, a later one finds it, and a connect with a session links it to the session's user.
        /// </summary>
        public Reply Facebook(string route, string sessionToken, JsonObject body)
        {
            var parts = route.Split('/');
            var registration = parts.Length == 3 && parts[0] == "registration";
            if (!(registration || parts.Length == 4 && parts[0] == "v2" && parts[1] == "connect") || parts[parts.Length - 1] != "accesstoken")
                return Reply.Error(404, 404, $"No route {FacebookPath}{route}");
            var token = Text(body, "facebookAccessToken");
            if (string.IsNullOrEmpty(token))
                return Reply.Error(400, FailedToParseFacebookToken, "No facebookAccessToken was sent");

            lock (_lock)
            {
                var key = $"facebook|{parts[parts.Length - 2]}|{token}";
                var known = _usersByCredential.TryGetValue(key, out var user);
                if (registration)
                {
                    if (!known)
                    {
                        user = new User(Guid.NewGuid().ToString("N"), "FACEBOOK", token);
                        _usersByCredential.Add(key, user);
                    }

                    var loginToken = NewToken();
                    _loginTokens.Add(loginToken, user);
                    return Reply.Ok(new JsonObject { ["loginToken"] = loginToken, ["firstRegistration"] = !known });
                }

                if (sessionToken == null || !_sessions.TryGetValue(sessionToken, out var session) || session.Expires < DateTime.UtcNow)
                    return Reply.Error(401, InvalidToken, "Unknown or expired session token");
                if (known && user != session.User)
                    return Reply.Error(409, CredentialAlreadyLinked, "The token is linked to another user");
                _usersByCredential[key] = session.User;
                return Reply.Ok();
            }
        }

        /// <summary>The account of the session is deleted: its credentials, login tokens and sessions go.</summary>
        public Reply DeleteAccount(string sessionToken)
        {
            lock (_lock)
            {
                if (sessionToken == null || !_sessions.TryGetValue(sessionToken, out var session) || session.Expires < DateTime.UtcNow)
                    return Reply.Error(401, InvalidToken, "Unknown or expired session token");
                foreach (var map in new IDictionary<string, User>[] { _usersByCredential, _loginTokens })
                    foreach (var key in map.Where(p => p.Value == session.User).Select(p => p.Key).ToList())
                        map.Remove(key);
                foreach (var map in new[] { _sessions, _refreshTokens })
                    foreach (var key in map.Where(p => p.Value.User == session.User).Select(p => p.Key).ToList())
                        map.Remove(key);
                return Reply.Ok();
            }
        }

        public Reply Login(JsonObject body)
        {
            var missing = MissingClientField(body);
            if (missing != null) return Reply.Error(400, InvalidRequest, $"Missing required field '{missing}'");

            lock (_lock)
            {
                var token = Text(body, "loginToken");
                if (token == null || !_loginTokens.TryGetValue(token, out var user))
                    return Reply.Error(401, InvalidToken, "Unknown login token");
                return OpenSession(user, body);
            }
        }

        /// <summary>A refresh token is good once: the session it opened gives way to a new one.</summary>
        public Reply Refresh(JsonObject body)
        {
            var missing = MissingClientField(body);
            if (missing != null) return Reply.Error(400, InvalidRequest, $"Missing required field '{missing}'");

            lock (_lock)
            {
                var token = Text(body, "refreshToken");
                if (token == null || !_refreshTokens.TryGetValue(token, out var old) || old.RefreshExpires < DateTime.UtcNow)
                    return Reply.Error(401, InvalidToken, "Unknown or expired refresh token");
                _refreshTokens.Remove(token);
                _sessions.Remove(old.SessionToken);
                return OpenSession(old.User, body);
            }
        }

        public Reply Me(string sessionToken)
        {
            lock (_lock)
            {
                if (sessionToken == null || !_sessions.TryGetValue(sessionToken, out var session) || session.Expires < DateTime.UtcNow)
                    return Reply.Error(401, InvalidToken, "Unknown or expired session token");
                return Reply.Ok(new JsonObject
                {
                    ["userId"] = session.User.Id,
                    ["sessionId"] = session.Id,
                    ["credentialType"] = session.User.CredentialType,
                    ["credentialValue"] = session.User.CredentialValue,
                    ["activeCredentialTypes"] = new JsonArray(session.User.CredentialType),
                });
            }
        }

        public bool HasSession(string sessionToken) => UserOf(sessionToken) != null;

        /// <summary>The id of the user whose session it is; null for an unknown or expired session.</summary>
        public string UserOf(string sessionToken)
        {
            lock (_lock)
                return sessionToken != null && _sessions.TryGetValue(sessionToken, out var session) && session.Expires >= DateTime.UtcNow
                    ? session.User.Id
                    : null;
        }

        /// <summary>A login report is taken when it names its client type.</summary>
        public Reply TrackLogin(JsonObject body)
        {
            return string.IsNullOrEmpty(Text(body, "clientType"))
                ? Reply.Error(400, InvalidRequest, "Missing required field 'clientType'")
                : Reply.Ok();
        }

        private Reply OpenSession(User user, JsonObject body)
        {
            var session = new Session(user, NewToken(), NewToken());
            _sessions.Add(session.SessionToken, session);
            _refreshTokens.Add(session.RefreshToken, session);

            var reply = Reply.Ok(new JsonObject { ["sessionToken"] = session.SessionToken, ["refreshToken"] = session.RefreshToken });
            reply.Headers["X-SessionToken-Ttl"] = SessionTtlSeconds.ToString();
            reply.Headers["X-RefreshToken-Ttl"] = RefreshTtlSeconds.ToString();
            return reply;
        }

        private static string MissingClientField(JsonObject body)
        {
            foreach (var field in ClientFields)
                if (string.IsNullOrEmpty(Text(body, field))) return field;
            return null;
        }

        private static string Text(JsonObject body, string name) =>
            body?[name] is JsonValue value && value.TryGetValue(out string text) ? text : null;

        private static string NewToken() => Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");

        private class User
        {
            public User(string id, string credentialType, string credentialValue)
            {
                Id = id;
                CredentialType = credentialType;
                CredentialValue = credentialValue;
            }

            public string Id { get; }
            public string CredentialType { get; }
            public string CredentialValue { get; }
        }

        private class Session
        {
            public Session(User user, string sessionToken, string refreshToken)
            {
                User = user;
                Id = Guid.NewGuid().ToString("N");
                SessionToken = sessionToken;
                RefreshToken = refreshToken;
                Expires = DateTime.UtcNow.AddSeconds(SessionTtlSeconds);
                RefreshExpires = DateTime.UtcNow.AddSeconds(RefreshTtlSeconds);
            }

            public User User { get; }
            public string Id { get; }
            public string SessionToken { get; }
            public string RefreshToken { get; }
            public DateTime Expires { get; }
            public DateTime RefreshExpires { get; }
        }
    }
}
