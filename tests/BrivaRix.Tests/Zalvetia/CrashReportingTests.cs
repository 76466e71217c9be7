/*
 * Checks that a collected crash is stored and resent until the sender succeeds. A 503 keeps the
 * report and a 200 removes it. The fake handler captures the JSON body and the App-Secret header
 * of each send. The body must hold the exception, its inner exception, the device model and an
 * attachment linked to the error by id.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Core.Crashes;
using Core.Storage;
using Newtonsoft.Json.Linq;
using Xunit;
using ZALVETIA.Common.Analytics.CrashSender;

namespace BrivaRix.Tests.Zalvetia
{
    public class CrashReportingTests
    {
        /// <summary>
        /// Answers every request with Status without touching the network and keeps the last parsed
        /// body and secret.
        /// </summary>
        class Handler : HttpMessageHandler
        {
            public HttpStatusCode Status = HttpStatusCode.OK;
            public JObject Body;
            public string Secret;

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken token)
            {
                Body = JObject.Parse(await request.Content.ReadAsStringAsync());
                // Single throws if the App-Secret header is missing or repeated.
                Secret = request.Headers.GetValues("App-Secret").Single();
                return new HttpResponseMessage(Status);
            }
        }

        static PlatformStorage NewStorage()
        {
            // A GUID in the directory name gives each call its own empty storage.
            var dir = Path.Combine(Path.GetTempPath(), "crashes-" + Guid.NewGuid().ToString("N"));
            return new PlatformStorage(new XStorage().OpenDirectory(dir));
        }

        [Fact]
        public async Task ACollectedCrashIsKeptUntilTheSenderTakesIt()
        {
            var storage = NewStorage();
            // LogsUrl is static and is only carried by the request, since the handler answers it
            // directly.
            AppCenterCrashSender.LogsUrl = "http://127.0.0.1:9/logs";
            var handler = new Handler { Status = HttpStatusCode.ServiceUnavailable };
            var info = new CrashPlatformInfo { AppVersion = "4.10.1", Model = "Pixel" };
            var collector = CrashCollector.Init(storage, new PlatformInfoWriter(info), new AppCenterCrashSender("secret", () => new HttpClient(handler)))
                .SetDescriptionLoader(e => "installer: SIDE_LOADED")
                .SetContactInfo(null, "Ver: 7");

            collector.Collect(new InvalidOperationException("boom", new IOException("disk")));
            await collector.SendReportsAsync();
            // The 503 reply leaves the report in storage for the next send.
            Assert.Single(storage.GetReportNames());

            handler.Status = HttpStatusCode.OK;
            await collector.SendReportsAsync();

            Assert.Empty(storage.GetReportNames());
            Assert.Equal("secret", handler.Secret);
            var logs = (JArray)handler.Body["logs"];
            Assert.Equal("boom", (string)logs[0]["exception"]["message"]);
            Assert.Equal("System.IO.IOException", (string)logs[0]["exception"]["innerExceptions"][0]["type"]);
            Assert.Equal("Pixel", (string)logs[0]["device"]["model"]);
            // The second log entry is an attachment whose errorId points back to the first entry's
            // id.
            Assert.Equal(logs[0]["id"], logs[1]["errorId"]);
            // The attachment text is the contact line built from "Ver: 7", then a CRLF, then the
            // description loader's text, sent base64-encoded.
            Assert.Equal("Name: Ver: 7\r\ninstaller: SIDE_LOADED", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String((string)logs[1]["data"])));
        }
    }
}
