// Stands in for Android.Net.Uri: a parsed URI string.
using System;

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string _text;
        private readonly System.Uri _uri;

        private Uri(string text)
        {
            _text = text;
            System.Uri.TryCreate(text, UriKind.RelativeOrAbsolute, out _uri);
        }

        /// <summary>
        /// Takes null without throwing, unlike Android's Parse.
        /// </summary>
        public static Uri Parse(string uriString) => new Uri(uriString);

        public string Scheme => _uri != null && _uri.IsAbsoluteUri ? _uri.Scheme : null;

        public string Host => _uri != null && _uri.IsAbsoluteUri ? _uri.Host : null;

        /// <summary>
        /// A relative string comes back whole, query included, where Android returns only its path.
        /// </summary>
        public string Path => _uri != null && _uri.IsAbsoluteUri ? _uri.AbsolutePath : _text;

        /// <summary>
        /// Left encoded; Android's Query decodes it.
        /// </summary>
        public string Query => _uri != null && _uri.IsAbsoluteUri && _uri.Query.Length > 0 ? _uri.Query.Substring(1) : null;

        public string GetQueryParameter(string key)
        {
            if (Query == null)
                return null;
            foreach (var part in Query.Split('&'))
            {
                var pair = part.Split(new[] { '=' }, 2);
                if (System.Uri.UnescapeDataString(pair[0]) == key)
                    return pair.Length > 1 ? System.Uri.UnescapeDataString(pair[1].Replace('+', ' ')) : string.Empty;
            }
            return null;
        }

        public override string ToString() => _text;
    }
}
