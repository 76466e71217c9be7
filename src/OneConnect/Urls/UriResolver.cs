/*
 * Builds the library's three request URLs from settings through UrlBuilder, appending parameters
 * in a fixed order. The main page URL carries client id, platform, language and a random number.
 * The custom page URL leads with page id and payload, then adds the client parameters. The refresh
 * URL carries grant type, client id and refresh token.
 */
using System;

namespace OneConnect.Urls
{
	internal class UriResolver
	{
		private readonly IOneConnectSettings _settings;
		private readonly Random _generator;

		public UriResolver(IOneConnectSettings settings)
		{
			_settings = settings;
			// The seed is the current millisecond, a value from 0 to 999.
			_generator = new Random(DateTime.Now.Millisecond);
		}

		public string GetBaseUrlWithQuery()
		{
			return new UrlBuilder(_settings.BaseUrl)
				.WithParam(OneConnectQueryConstants.ClientId, _settings.ClientId)
				.WithParam(OneConnectQueryConstants.Platform, _settings.Platform)
				.WithParam(OneConnectQueryConstants.Language, _settings.Language)
				.WithParam(OneConnectQueryConstants.RandomSeed, _generator.Next().ToString())
				.Build();
		}

		public string GetCustomPageWithQuery(string pageId, string payload)
		{
			return new UrlBuilder(_settings.CustomPageUrl)
				.WithParam(OneConnectQueryConstants.PageId, pageId)
				.WithParam(OneConnectQueryConstants.Payload, payload)
				.WithParam(OneConnectQueryConstants.ClientId, _settings.ClientId)
				.WithParam(OneConnectQueryConstants.Platform, _settings.Platform)
				.WithParam(OneConnectQueryConstants.Language, _settings.Language)
				.Build();
		}

		/// <summary>
		/// The refresh token goes into the query string, escaped by UrlBuilder like every other
		/// value.
		/// </summary>
		public string GetRefreshEndpointUrl(string refreshToken)
		{
			return new UrlBuilder(_settings.RefreshTokenUrl)
				.WithParam(OneConnectQueryConstants.GrantType, OneConnectQueryConstants.GrantTypeValue)
				.WithParam(OneConnectQueryConstants.ClientId, _settings.ClientId)
				.WithParam(OneConnectQueryConstants.RefreshToken, refreshToken)
				.Build();
		}
	}
}
