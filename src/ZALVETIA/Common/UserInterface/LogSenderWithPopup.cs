/*
 * SendLogsAsync first tries to post the logs, then builds a generic popup from the screen factory,
 * shows it modally on the stage current at that moment, and disposes it once closed. SendAsync
 * returns false for a missing address, no files, an unsuccessful status or an HTTP request
 * failure.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Core.Http;
using Slots.Common.Config;
using Slots.Common.StagesBase;
using XLog;
using ZALVETIA.Common.UserInterface.Factory;

namespace ZALVETIA.Common.UserInterface
{
    /// <summary>
    /// Sends the app's log files (the log folder's *.log, oldest first) as one text to the support log address, the
    /// setting servers:support_logs_url, and tells the player in a popup on the current screen whether they went.
    /// Without the setting, or with no log file, nothing is sent and the popup says so.
    /// </summary>
    public class LogSenderWithPopup : ILogSenderWithPopup, Slots.Common.ILogSenderWithPopup
    {
        public const string SupportLogsUrlKey = "servers:support_logs_url";

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(LogSenderWithPopup));

        private readonly Lazy<IScreenFactory> _screenFactory;
        private readonly IStageHolder _stageHolder;
        private readonly HttpClientFactory _httpClientFactory;
        private readonly DynamicConfig _dynamicConfig;
        private readonly string _logDir;

        public LogSenderWithPopup(Lazy<IScreenFactory> screenFactory, IStageHolder stageHolder, HttpClientFactory httpClientFactory,
            DynamicConfig dynamicConfig, string logDir)
        {
            _screenFactory = screenFactory;
            _stageHolder = stageHolder;
            _httpClientFactory = httpClientFactory;
            _dynamicConfig = dynamicConfig;
            _logDir = logDir;
        }

        public async Task SendLogsAsync()
        {
            var sent = await SendAsync();
            // Reading Value resolves the screen factory on its first use.
            var popup = (await _screenFactory.Value.GetGenericPopup())
                .WithTitle(sent ? "LOGS SENT" : "LOGS NOT SENT")
                .WithText(sent ? "Thank you! Our support team got your logs." : "Your logs could not be sent.")
                .WithButtons("OK");
            using (popup)
                await _stageHolder.CurrentStage.Screen.ShowModalPopupV3Async(popup, _stageHolder.CurrentStage.StageCancellationToken);
        }

        private async Task<bool> SendAsync()
        {
            var url = _dynamicConfig.GetValueSafe<string>(SupportLogsUrlKey);
            var files = Directory.Exists(_logDir)
                ? Directory.GetFiles(_logDir, "*.log").OrderBy(File.GetLastWriteTimeUtc).ToArray()
                : new string[0];
            if (string.IsNullOrEmpty(url) || files.Length == 0)
                return false;

            var text = new StringBuilder();
            foreach (var file in files)
            {
                // FileShare.ReadWrite lets a log that another writer still holds open be read.
                // Contents are appended with nothing between files.
                using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var reader = new StreamReader(stream))
                    text.Append(await reader.ReadToEndAsync());
            }

            try
            {
                using (var client = _httpClientFactory.Create())
                using (var response = await client.PostAsync(url, new StringContent(text.ToString(), Encoding.UTF8, "text/plain")))
                    return response.IsSuccessStatusCode;
            }
            catch (HttpRequestException e)
            {
                Log.Warn("Logs not sent", e);
                return false;
            }
        }
    }
}
