/*
 * Read-only outcome of an app request, holding its id and recipients.
 */
using System;
using System.Collections.Generic;

namespace Facebook.Common.Model
{
    public class AppRequestResult
    {
        public readonly string RequestId;
        public readonly IReadOnlyCollection<string> RequestRecipients;

        public AppRequestResult(string requestId, IReadOnlyCollection<string> recipients)
        {
            // A null request id is stored as an empty string, while recipients is kept as given
            // and may be null.
            RequestId = requestId ?? String.Empty;
            RequestRecipients = recipients;
        }
    }
}
