using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Core.Crashes;
using Newtonsoft.Json.Linq;

namespace ZALVETIA.Common.Analytics.CrashSender
{
    /// <summary>
    /// Sends crash reports to App Center's log ingestion: the error log, and the description as a
    /// text attachment of that error. Without a log address nothing is sent and the reports stay.
    /// </summary>
    public class AppCenterCrashSender : ICrashSender
    {
        /// <summary>
        /// The setting of dynamic_config.json that holds the log address.
        /// </summary>
        public const string LogsUrlKey = "servers:crash_logs_url";

        /// <summary>
        /// The log address; the early bootstrapper sets it from the settings before crash
        /// reporting starts.
        /// </summary>
        public static string LogsUrl { get; set; }

        readonly string _appSecret;
        readonly Func<HttpClient> _httpClientFactory;
        readonly string _installId = Guid.NewGuid().ToString();

        public AppCenterCrashSender(string appSecret, Func<HttpClient> httpClientFactory)
        {
            _appSecret = appSecret;
            _httpClientFactory = httpClientFactory;
        }

        public event Action<string> CrashSending;

        public async Task<bool> SendAsync(CrashReport report)
        {
            var logsUrl = LogsUrl;
            if (string.IsNullOrEmpty(logsUrl))
            {
                return false;
            }

            CrashSending?.Invoke(report.Id);

            var logs = new JArray { report.Log };
            if (!string.IsNullOrEmpty(report.Description))
            {
                logs.Add(new JObject
                {
                    ["type"] = "errorAttachment",
                    ["id"] = Guid.NewGuid().ToString(),
                    ["timestamp"] = report.Log["timestamp"],
                    ["device"] = report.Log["device"],
                    ["errorId"] = report.Id,
                    ["contentType"] = "text/plain",
                    ["data"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(report.Description))
                });
            }

            using (var client = _httpClientFactory())
            using (var request = new HttpRequestMessage(HttpMethod.Post, logsUrl))
            {
                request.Headers.Add("App-Secret", _appSecret);
                request.Headers.Add("Install-ID", _installId);
                request.Content = new StringContent(new JObject { ["logs"] = logs }.ToString(), Encoding.UTF8, "application/json");
                using (var response = await client.SendAsync(request))
                    return response.IsSuccessStatusCode;
            }
        }
    }
}
