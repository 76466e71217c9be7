/*
 * Turns an exception and its inner exceptions into nested JSON objects, one per exception, each
 * with type, message and stack trace.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Core.Crashes
{
    /// <summary>
    /// Writes an exception with its inner exceptions as the "exception" block of a crash log.
    /// </summary>
    public class MonoExceptionWriter
    {
        public JObject Write(Exception exception)
        {
            var result = new JObject
            {
                ["type"] = exception.GetType().FullName,
                ["message"] = exception.Message,
                ["stackTrace"] = exception.StackTrace
            };
            // An AggregateException contributes all its inner exceptions; any other exception
            // contributes at most its one InnerException.
            IList<Exception> inner = exception is AggregateException aggregate
                ? aggregate.InnerExceptions
                : (exception.InnerException != null ? new[] { exception.InnerException } : new Exception[0]);
            // The innerExceptions key is left out when there are none; each entry is written by
            // this same method, so nesting goes as deep as the chain.
            if (inner.Count > 0)
            {
                var list = new JArray();
                foreach (var e in inner)
                    list.Add(Write(e));
                result["innerExceptions"] = list;
            }
            return result;
        }
    }
}
