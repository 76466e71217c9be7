/*
 * Builds a URL by appending name=value pairs to a base URI. The first pair gets a "?" prefix and
 * later ones "&". Values are percent-escaped but names are inserted unchanged. Every append
 * returns the same builder, so calls chain and Build returns the accumulated text.
 */
using System;
using System.Text;

namespace Facebook.Common
{
    public class UriQueryBuilder
    {
        private readonly StringBuilder _stringBuilder = new StringBuilder();
        private bool _hasArguments;

        public UriQueryBuilder(string baseUri)
        {
            _stringBuilder.Append(baseUri);
        }

        public UriQueryBuilder AppendArgument(string name, string value)
        {
            if (!_hasArguments)
            {
                _stringBuilder.Append("?");
                _hasArguments = true;

                _stringBuilder.AppendFormat("{0}={1}", name, Escape(value));
            }
            else
            {
                _stringBuilder.AppendFormat("&{0}={1}", name, Escape(value));
            }
            return this;
        }

        public UriQueryBuilder AppendArgument(string name, object value)
        {
            // ToString is called on value, so a null object throws. AppendArgumentIf calls it only
            // when the condition is true.
            return AppendArgument(name, value.ToString());
        }

        public UriQueryBuilder AppendArgumentIf(bool condition, string name, object value)
        {
            return condition ? AppendArgument(name, value.ToString()) : this;
        }

        public string Build()
        {
            return _stringBuilder.ToString();
        }

        public override string ToString()
        {
            return Build();
        }

        private string Escape(string fragment)
        {
            // A null or empty value yields "name=" with nothing after the equals sign.
            if (string.IsNullOrEmpty(fragment))
                return string.Empty;

            return Uri.EscapeDataString(fragment);
        }
    }
}
