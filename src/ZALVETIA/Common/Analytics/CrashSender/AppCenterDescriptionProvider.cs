using System;
using System.Collections;
using System.Text;

namespace ZALVETIA.Common.Analytics.CrashSender
{
    /// <summary>
    /// The free text sent with a crash: the whole exception and the data attached to it.
    /// </summary>
    public static class AppCenterDescriptionProvider
    {
        public static string Load(Exception exception)
        {
            var text = new StringBuilder(exception.ToString());
            for (var e = exception; e != null; e = e.InnerException)
            {
                foreach (DictionaryEntry entry in e.Data)
                    text.Append("\r\n").Append(entry.Key).Append(": ").Append(entry.Value);
            }
            return text.ToString();
        }
    }
}
