// Stand-in for the OneConnect sign-in service, under /oneconnect/: its sign-in page (index.html) signs the player in at
// once and sends the browser on to its exit page (exit.html) with the success exit code and a new session's access
// token, refresh token and lifetime (seconds) in the query; its refresh endpoint (POST refresh, the refresh token in
// the query) gives a new access token for a refresh token it handed out and refuses any other with OneConnect's error
// body (error, error_description). Sessions are kept in memory for the server's life.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class OneConnectSignIn
    {
        public const string Path = "/oneconnect/";

        /// <summary>An access token's lifetime, in seconds.</summary>
        public const int AccessTokenSeconds = 3600;

        private readonly HashSet<string> _refreshTokens = new HashSet<string>();

        /// <summary>Answers a request under the sign-in's path; false for any other request.</summary>
        public bool Answers(HttpListenerContext http, Action<string> log)
        {
            var request = http.Request;
            if (!request.Url.AbsolutePath.StartsWith(Path)) return false;
            var response = http.Response;
            var body = string.Empty;
            switch (request.HttpMethod + " " + request.Url.AbsolutePath.Substring(Path.Length))
            {
                case "GET index.html":
                    var refreshToken = NewToken();
                    lock (_refreshTokens) _refreshTokens.Add(refreshToken);
                    response.Redirect(new Uri(request.Url, "exit.html?exit_code=AUTHENTICATION_SUCCESS&access_token=" + NewToken() +
                        "&refresh_token=" + refreshToken + "&expires_in=" + AccessTokenSeconds).ToString());
                    break;
                case "GET exit.html":
                    response.ContentType = "text/html; charset=utf-8";
                    break;
                case "POST refresh":
                    var token = request.QueryString["refresh_token"];
                    bool known;
                    lock (_refreshTokens) known = token != null && _refreshTokens.Contains(token);
                    response.StatusCode = known ? 200 : 400;
                    response.ContentType = "application/json; charset=utf-8";
                    body = (known
                        ? new JsonObject { ["access_token"] = NewToken(), ["expires_in"] = AccessTokenSeconds.ToString(), ["refresh_token"] = token }
                        : new JsonObject { ["error"] = "invalid_grant", ["error_description"] = "Unknown refresh token" }).ToJsonString();
                    break;
                default:
                    response.StatusCode = 404;
                    break;
            }
            log($"GameServer: {request.HttpMethod} {request.Url.PathAndQuery} -> {response.StatusCode}");
            var bytes = Encoding.UTF8.GetBytes(body);
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
            return true;
        }

        private static string NewToken() => Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
    }
}
