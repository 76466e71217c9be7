/*
 * Describes one server connection: the parsed address, the derived auth URI, exactly one
 * credential (an access token or a session id), the destination, extra params, client info and
 * proxy settings. The public constructor validates its arguments. It parses the address with
 * ParseUri, which defaults to http and switches to https for port 443. It builds AuthUri by
 * appending authPath and collapsing duplicate slashes with NormalizePath. The With methods never
 * change the current object. They return a new instance that copies every value except the one
 * being replaced. WithSession and WithAddress drop the access token, while the other With methods
 * keep both credentials as they are.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using Nucleus.Dto;
using Nucleus.Transports;

namespace Nucleus.Endpoint
{
    public class DefaultConnectionEndpoint : IConnectionEndpoint
    {
        /// <summary>
        /// When the address has no scheme, this port makes ParseUri switch the URI to https.
        /// </summary>
        private const int SecurePort = 443;

        public Uri Uri { get; }

        public string Host => Uri.Host;

        public int Port => Uri.Port;

        /// <summary>
        /// ParseUri only produces http or https URIs, so any scheme other than "https" here means
        /// plain http.
        /// </summary>
        public bool Secure => "https".Equals(Uri.Scheme);

        public Uri AuthUri { get; }

        public Dictionary<string, string> ExtraParams { get; }

        public string AccessToken { get; }

        public string SessionId { get; }

        public string Destination { get; }

        public string ProxyHost { get; private set; }

        /// <summary>
        /// Defaults to 0 after the public constructor. HasProxy is still false in that case,
        /// because ProxyHost stays null.
        /// </summary>
        public int ProxyPort { get; private set; }

        /// <summary>
        /// A proxy counts only when the host is set and the port is not -1. A port of 0 still
        /// counts.
        /// </summary>
        public bool HasProxy => !string.IsNullOrEmpty(ProxyHost) && ProxyPort != -1;

        /// <summary>
        /// A new proxy object is created on every read of this property.
        /// </summary>
        public IWebProxy Proxy => HasProxy ? new Transports.WebProxy(ProxyHost, ProxyPort) : null;

        /// <summary>
        /// Stays null after the public constructor until WithClientInfo or WithAddress sets it.
        /// </summary>
        public ClientInfo ClientInfo { get; private set; }

        /// <summary>
        /// Kept so that WithAddress can derive a new AuthUri for a different address.
        /// </summary>
        private readonly string _authPath;

        /// <summary>
        /// Exactly one of accessToken and sessionId must be non-null. Address, destination and
        /// authPath are required.
        /// </summary>
        public DefaultConnectionEndpoint(string address, string accessToken, string sessionId,
                                         string destination, string authPath,
                                         Dictionary<string, string> extraParams = null)
        {
            if (address == null)
            {
                throw new ArgumentNullException(nameof(address));
            }
            // Rejects the case where neither credential is given. The next check rejects the case
            // where both are given.
            if (accessToken == null && sessionId == null)
            {
                throw new ArgumentException("Only one of the arguments \"accessToken\" or \"sessionId\" must be null, not both");
            }
            if (accessToken != null && sessionId != null)
            {
                throw new ArgumentException("Expected only of the parameters specified: accessToken or sessionId");
            }
            if (destination == null)
            {
                throw new ArgumentNullException(nameof(destination));
            }
            if (authPath == null)
            {
                throw new ArgumentNullException(nameof(authPath));
            }

            // ParseUri lowercases the whole address, path included, before parsing it.
            Uri = ParseUri(address);
            AuthUri = CreateAuthUri(Uri, authPath);
            Destination = destination;

            AccessToken = accessToken;
            SessionId = sessionId;
            ExtraParams = extraParams;
            _authPath = authPath;
        }

        /// <summary>
        /// Copies the values exactly as given and runs no validation. The With methods use it to
        /// reuse the already parsed Uri and AuthUri.
        /// </summary>
        private DefaultConnectionEndpoint(Uri uri, Uri authUri, string accessToken, string sessionId,
                                          string destination, string authPath,
                                          Dictionary<string, string> extraParams,
                                          ClientInfo clientInfo,
                                          string proxyHost,
                                          int proxyPort)
        {
            Uri = uri;
            AuthUri = authUri;
            AccessToken = accessToken;
            SessionId = sessionId;
            Destination = destination;
            _authPath = authPath;
            ExtraParams = extraParams;
            ClientInfo = clientInfo;
            ProxyHost = proxyHost;
            ProxyPort = proxyPort;
        }

        public IConnectionEndpoint WithSession(string sessionId)
        {
            // A null session id, or one equal to the current session, returns the same instance
            // instead of a copy.
            if (sessionId == null || sessionId == SessionId)
            {
                return this;
            }

            // The access token is dropped. The endpoint is then identified only by the new
            // session.
            return new DefaultConnectionEndpoint(Uri, AuthUri, null, sessionId, Destination, _authPath, ExtraParams, ClientInfo, ProxyHost, ProxyPort);
        }

        /// <summary>
        /// Goes through the public constructor, so all of its checks run again. Because the access
        /// token is passed as null, a null sessionId throws ArgumentException here.
        /// </summary>
        public IConnectionEndpoint WithAddress(string address, string sessionId)
        {
            // The address is parsed again here, and client info and proxy are carried over. The
            // access token is not.
            return new DefaultConnectionEndpoint(address, null, sessionId, Destination, _authPath, ExtraParams) { ClientInfo = ClientInfo, ProxyHost = ProxyHost, ProxyPort = ProxyPort };
        }

        public IConnectionEndpoint WithExtraParams(Dictionary<string, string> extraParams)
        {
            return new DefaultConnectionEndpoint(Uri, AuthUri, AccessToken, SessionId,
                                                 Destination, _authPath, extraParams, ClientInfo, ProxyHost, ProxyPort);
        }

        public IConnectionEndpoint WithClientInfo(ClientInfo clientInfo)
        {
            return new DefaultConnectionEndpoint(Uri, AuthUri, AccessToken, SessionId,
                                                 Destination, _authPath, ExtraParams, clientInfo, ProxyHost, ProxyPort);
        }

        /// <summary>
        /// Passing port -1 turns the proxy off in the copy, since HasProxy then returns false.
        /// </summary>
        public IConnectionEndpoint WithProxy(string host, int port)
        {
            return new DefaultConnectionEndpoint(Uri, AuthUri, AccessToken, SessionId,
                                                 Destination, _authPath, ExtraParams, ClientInfo, host, port);
        }

        public override string ToString()
        {
            return $"[{nameof(DefaultConnectionEndpoint)}(uri={Uri}, authUri={AuthUri}, accessToken={AccessToken}, "
                    + $"sessionId={SessionId}, destination={Destination}, extraParams={ExtraParams}, clientInfo={ClientInfo}, proxy=[host={ProxyHost}, port={ProxyPort}]]";
        }

        private static Uri ParseUri(string address)
        {
            string lowerAddress = address.ToLowerInvariant();
            string[] parts = lowerAddress.Split(new[] { "://" }, StringSplitOptions.None);
            string scheme = null;

            // More than one "://" makes the address ambiguous.
            if (parts.Length > 2)
            {
                throw new ArgumentException("Invalid address");
            }

            if (parts.Length == 2)
            {
                scheme = parts[0];
                if (!"http".Equals(scheme) && !"https".Equals(scheme))
                {
                    throw new ArgumentException("Invalid scheme: " + scheme);
                }
            }

            var uri = new Uri(scheme == null ? "http://" + lowerAddress : lowerAddress);

            if (uri.Port == SecurePort && scheme == null)
            {
                uri = new Uri("https://" + lowerAddress);
            }

            return uri;
        }

        private static Uri CreateAuthUri(Uri uri, string authPath)
        {
            // The builder keeps the scheme, host and port of the base URI, so only the path
            // changes. For example, "/api" with authPath "auth" becomes "/api/auth".
            var authUriBuilder = new UriBuilder(uri);
            // Joins the base path and the auth path, for example "/" + "/auth" giving "//auth".
            // Normalization then collapses this to "/auth".
            authUriBuilder.Path = NormalizePath(authUriBuilder.Path + "/" + authPath);
            return authUriBuilder.Uri;
        }

        /// <summary>
        /// Collapses each run of slashes to one slash. For example, "a///b" becomes "a/b".
        /// </summary>
        private static string NormalizePath(string path)
        {
            var builder = new StringBuilder();
            // Counts consecutive slashes. A character is appended only while the count is below 2,
            // so only the first slash of each run survives.
            int slashCounter = 0;
            for (int i = 0; i < path.Length; ++i)
            {
                char c = path[i];
                if ('/'.Equals(c))
                {
                    ++slashCounter;
                }
                else
                {
                    slashCounter = 0;
                }
                // Trace for "//auth": the first '/' makes the count 1 and is appended. The second
                // makes it 2 and is skipped. Then 'a' resets the count to 0.
                if (slashCounter < 2)
                {
                    builder.Append(c);
                }
            }
            return builder.ToString();
        }
    }
}
