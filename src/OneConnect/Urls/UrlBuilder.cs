/*
 * Fluent builder: WithParam records escaped key=value pairs in insertion order, and Build appends
 * them to the base URL, using '?' before the first pair and '&' before each later one.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace OneConnect.Urls
{
	internal class UrlBuilder
	{
		private readonly string _baseUrl;
		private readonly List<string> _params;
		
		public UrlBuilder(string baseUrl)
		{
			_baseUrl = baseUrl;
			_params = new List<string>();
		}

		public UrlBuilder WithParam(string key, string value)
		{
			// A null value becomes an empty one, giving "key="; only the value is escaped, not the
			// key.
			_params.Add($"{key}={Uri.EscapeDataString(value ?? string.Empty)}");
			return this;
		}

		public string Build()
		{
			var count = _params.Count;
			// With no parameters the base URL is returned unchanged, without a trailing '?'.
			if (count == 0)
			{
				return _baseUrl;
			}
			// The capacity is only an initial size hint and the StringBuilder grows as needed;
			// base "a" with x=1 and y=2 yields "a?x=1&y=2".
			var queryString = new StringBuilder(_baseUrl, 2 * count + 1);
			for (var i = 0; i < count; i++)
			{
				queryString.Append(i == 0 ? '?' : '&');
				queryString.Append(_params[i]);
			}
			return queryString.ToString();
		}
	}
}
