/*
 * Read-only configuration values. UriResolver builds its request URLs from the URL, client id,
 * platform and language members. OneConnectSettings supplies every member, taking some from
 * constructor inputs and fixing the rest as defaults.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace OneConnect
{
	public interface IOneConnectSettings
	{
		TimeSpan AccessTokenSafetyGap { get; }
		string BaseUrl { get; }
		string ClientId { get; }
		string Language { get; }
		string CloseUrlPattern { get; }
		string CustomPageUrl { get; }
		IReadOnlyList<Regex> ExternalUrlMasks { get; }
		string Platform { get; }
		string RefreshTokenUrl { get; }
		string StorageId { get; }
		string SuccessUrl { get; }
		TimeSpan Timeout { get; }
		bool UseRefreshOnEachSilentAuthentication { get; }
		float Margins { get; }
		float AspectRatio { get; }
		float DimAmount { get; }
	}
}
