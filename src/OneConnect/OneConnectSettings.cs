/*
 * Concrete settings built from a base URL, client id, platform, refresh URL and language. The page
 * URLs are derived by appending fixed file names to the base URL, and all other values are fixed
 * defaults set once in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace OneConnect
{
	public sealed class OneConnectSettings : IOneConnectSettings
	{
		/// <summary>
		/// The initializer makes the list empty, and the constructor then replaces it, so the
		/// property is never null.
		/// </summary>
		public IReadOnlyList<Regex> ExternalUrlMasks { get; } = new List<Regex>();

		public OneConnectSettings(string baseUrl, string clientId, string platform, string refreshUrl, string language)
		{
			ClientId = clientId;
			// For a base of "X", BaseUrl and CustomPageUrl both become "X/index.html" and
			// SuccessUrl becomes "X/exit.html"; a trailing slash on the input would yield a double
			// slash.
			BaseUrl = baseUrl + "/index.html";
			CustomPageUrl = baseUrl + "/index.html";
			SuccessUrl = baseUrl + "/exit.html";
			// The raw base URL, with no file name appended.
			CloseUrlPattern = baseUrl;
			Platform = platform;
			RefreshTokenUrl = refreshUrl;
			Language = language;

			StorageId = "OneStorage";
			// Thirty seconds, since the arguments are hours, minutes and seconds.
			Timeout = new TimeSpan(00, 00, 30);
			// Given to CachedSession as its gap, this makes a session count as expired one minute
			// before its ExpirationTime.
			AccessTokenSafetyGap = TimeSpan.FromMinutes(1);
			// There are two patterns, each anchored at the start of the string and accepting
			// either http or https.
			ExternalUrlMasks = new List<Regex>(new[] {new Regex(@"^http(?:s)?://.*?google\.com\/intl\/\w{2}\/policies\/\w", RegexOptions.None),
				new Regex(@"^http(?:s)?://gamestudio\.example\/\w\S\w", RegexOptions.None)});
			Margins = 10;
			AspectRatio = .925f;
			DimAmount = 0.5f;
			UseRefreshOnEachSilentAuthentication = true;
		}

		public TimeSpan AccessTokenSafetyGap { get; }

		public string BaseUrl { get; }

		public string ClientId { get; }

		public string Language { get; }
		
		public string CloseUrlPattern { get; }

		public string CustomPageUrl { get; }

		public string Platform { get; }

		public string RefreshTokenUrl { get; }

		public string StorageId { get; }

		public string SuccessUrl { get; }

		public TimeSpan Timeout { get; }

		public bool UseRefreshOnEachSilentAuthentication { get; }

		public float Margins { get; }

		public float AspectRatio { get; }

		public float DimAmount { get; }
	}
}
