/*
 * Produces a OneConnectId in one of two ways: silently from a stored session, or by showing a
 * browser dialog and reading the URL it closes on. Authenticate tries the cached session first,
 * refreshing it over HTTP when needed, and otherwise falls back to Browse. OpenCustomPage always
 * browses. Both paths write the resulting session into the CachedSession, which Logout clears.
 * Failures surface as OneConnect exceptions chosen by the exit code or by the refresh error.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Browser.Ng;
using Browser.Ng.Dialogs;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using OneConnect.Exceptions;
using OneConnect.Session;
using OneConnect.Urls;
using XLog;

namespace OneConnect
{
	/// <summary>
	/// Signs in through the OneConnect pages in the browser dialog and keeps the session fresh
	/// through the refresh endpoint. The exit page's query carries the exit code and, on success,
	/// the session's tokens.
	/// </summary>
	public class RestOneConnect : IOneConnect
	{
		/// <summary>
		/// The two query keys read by name; on success the whole query, including these keys, is
		/// mapped into SessionDto.
		/// </summary>
		private const string ExitCodeKey = "exit_code";
		private const string DescriptionKey = "error_description";

		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(RestOneConnect));

		private readonly IOneConnectSettings _settings;
		private readonly IBrowserPlatformServices _browser;
		private readonly CachedSession _session;
		private readonly UriResolver _uriResolver;

		public RestOneConnect(IOneConnectSettings settings, ISessionStorage<OneSession> storage, IBrowserPlatformServices browser)
		{
			_settings = settings;
			_browser = browser;
			_session = new CachedSession(storage, settings.StorageId, settings.AccessTokenSafetyGap);
			_uriResolver = new UriResolver(settings);
		}

		/// <summary>
		/// A stored session is used silently: refreshed on each call when the settings say so or
		/// when it has expired. A refresh the server refuses drops the session and opens the
		/// sign-in page.
		/// </summary>
		public async Task<OneConnectId> Authenticate()
		{
			var session = _session.Session;
			if (session != null)
			{
				// With refresh-on-each off and an unexpired session, no network call is made. In
				// every other case the refresh runs, even for a session that is still valid.
				if (!_settings.UseRefreshOnEachSilentAuthentication && !_session.IsExpired())
				{
					return session.ToOneId();
				}

				// Refresh returns null after the server refuses, and it has already removed the
				// stored session by then, so control falls through to the sign-in page. Network
				// failures and a banned account throw instead.
				session = await Refresh(session);
				if (session != null)
				{
					return session.ToOneId();
				}
			}

			return await Browse(_uriResolver.GetBaseUrlWithQuery());
		}

		public Task<OneConnectId> OpenCustomPage(string pageId, string payload)
		{
			return Browse(_uriResolver.GetCustomPageWithQuery(pageId, payload));
		}

		public Task Logout()
		{
			_session.Remove();
			return Task.CompletedTask;
		}

		private async Task<OneSession> Refresh(OneSession session)
		{
			string body;
			bool success;
			try
			{
				// A timeout from the settings surfaces as TaskCanceledException and is wrapped
				// below.
				using (var client = new HttpClient {Timeout = _settings.Timeout})
				using (var response = await client.PostAsync(_uriResolver.GetRefreshEndpointUrl(session.RefreshToken), null))
				{
					success = response.IsSuccessStatusCode;
					// The body is read for any status, because both success and error replies are
					// parsed below.
					body = await response.Content.ReadAsStringAsync();
				}
			}
			catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
			{
				throw new OneConnectException("Session refresh failed", e);
			}

			if (success)
			{
				// The new session replaces the cached one and is returned. A malformed success
				// body throws from the deserializer and is not caught here.
				return _session.Session = JsonConvert.DeserializeObject<RefreshResponse>(body).ToOneSession(_settings.StorageId);
			}

			// TryRead gives null for a body that is not valid JSON, so even an unreadable error
			// drops the session and leads to sign-in.
			var error = TryRead<ErrorDto>(body);
			_session.Remove();
			// A banned account is the only refusal that throws instead of falling back to sign-in.
			if (error?.error == ErrorCodes.AccountBanned)
			{
				throw new OneConnectExitCodeException(ExitCodes.AccountBanned, error.error_description);
			}

			Log.Warn($"Session refresh refused: {error?.error} {error?.error_description}");
			return null;
		}

		private async Task<OneConnectId> Browse(string url)
		{
			var options = new BrowserDialogOptions
			{
				CloseUrlPattern = _settings.CloseUrlPattern,
				ExternalUrlMasks = _settings.ExternalUrlMasks,
				Margins = _settings.Margins,
				AspectRatio = _settings.AspectRatio,
				DimAmount = _settings.DimAmount
			};
			// Any URL starting with SuccessUrl, compared ordinally, ends the dialog; a null result
			// means the user closed the dialog.
			var exitUrl = await _browser.ShowDialog(url, options, u => u.StartsWith(_settings.SuccessUrl, StringComparison.Ordinal));
			if (exitUrl == null)
			{
				throw new OneConnectUserCanceledException();
			}

			// A missing exit code leaves code null, and a null code lands in the default branch.
			var query = ParseQuery(exitUrl);
			query.TryGetValue(ExitCodeKey, out var code);
			query.TryGetValue(DescriptionKey, out var description);
			switch (code)
			{
				case ExitCodes.AuthenticationSuccess:
					// The query is turned into a SessionDto through a JObject, so the DTO's
					// members bind by query key name.
					var dto = JObject.FromObject(query).ToObject<SessionDto>();
					_session.Session = dto.ToSession(_settings.StorageId);
					return dto.ToId();
				case ExitCodes.UserCanceled:
					throw new OneConnectUserCanceledException(description);
				case ExitCodes.EmailConfirmationRequired:
				case ExitCodes.PasswordResetRequested:
				case ExitCodes.ServiceUnavailable:
				case ExitCodes.AccountBanned:
					throw new OneConnectExitCodeException(code, description);
				default:
					throw new UnknownErrorException(query);
			}
		}

		/// <summary>
		/// The URL is split at the first '?', then on '&amp;', then at the first '=' of each pair,
		/// and both sides are unescaped. A key without '=' maps to an empty string, and a repeated
		/// key keeps its last value. For example, "?k=1&amp;a=x%20y" gives k→"1" and a→"x y".
		/// </summary>
		private static Dictionary<string, string> ParseQuery(string url)
		{
			var result = new Dictionary<string, string>();
			var begin = url.IndexOf('?');
			if (begin < 0)
			{
				return result;
			}

			foreach (var pair in url.Substring(begin + 1).Split(new[] {'&'}, StringSplitOptions.RemoveEmptyEntries))
			{
				var parts = pair.Split(new[] {'='}, 2);
				result[Uri.UnescapeDataString(parts[0])] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : string.Empty;
			}

			return result;
		}

		/// <summary>
		/// Returns null for text that is not valid JSON for T instead of throwing.
		/// </summary>
		private static T TryRead<T>(string json) where T : class
		{
			try
			{
				return JsonConvert.DeserializeObject<T>(json);
			}
			catch (JsonException)
			{
				return null;
			}
		}
	}
}
