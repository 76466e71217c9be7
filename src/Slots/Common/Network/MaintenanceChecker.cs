using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Slots.Common.Network
{
    /// <summary>
    /// Asks the game server how long its maintenance still lasts.
    /// </summary>
    public class MaintenanceChecker
    {
        private const string StatusPath = "maintenance/status";

        private readonly HttpClient _httpClient;
        private readonly Uri _statusUri;

        public MaintenanceChecker(HttpClient httpClient, Uri serverUri)
        {
            _httpClient = httpClient;
            _statusUri = new Uri(serverUri, StatusPath);
        }

        /// <summary>
        /// Seconds until the servers are back; 0 once maintenance is over. A failed answer throws
        /// HttpRequestException.
        /// </summary>
        public async Task<int> GetMaintenanceSecondsLeft()
        {
            using (var response = await _httpClient.GetAsync(_statusUri).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
                var json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                var status = JsonConvert.DeserializeObject<MaintenanceStatus>(json);
                return status.maintenanceMode ? Math.Max(0, status.secondsLeft) : 0;
            }
        }

        private class MaintenanceStatus
        {
            public bool maintenanceMode { get; set; }
            public int secondsLeft { get; set; }
        }
    }
}
