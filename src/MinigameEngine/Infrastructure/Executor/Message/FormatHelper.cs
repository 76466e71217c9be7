/*
 * Turns a .NET format specifier into a reusable formatting delegate.
 */
using System;
using System.Globalization;

namespace MinigameEngine.Infrastructure.Executor.Message
{
    public static class FormatHelper
    {
        public static Func<object, string> GetFormatter(this string format)
        {
            return x => DataFormat(x, format);
        }

        private static string DataFormat(object data, string format)
        {
            // Builds a composite format: "N2" becomes "{0:N2}", which formats 1234.5 with
            // invariant culture as "1,234.50".
            format = string.Format("{{0:{0}}}", format);
            return string.Format(CultureInfo.InvariantCulture, format, data);
        }
    }
}
