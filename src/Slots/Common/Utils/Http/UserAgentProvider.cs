using System.Threading.Tasks;
using Monosyne.Platform;

namespace Slots.Common.Utils.Http
{
    /// <summary>
    /// Reads the user agent once and keeps it. Platforms override GetUserAgentInternalAsync to read the
    /// system's own; by default it is made of the device's maker and model.
    /// </summary>
    public class UserAgentProvider : IUserAgentProvider
    {
        private readonly IPlatform _platform;
        private Task<string> _userAgent;

        public UserAgentProvider(IPlatform platform)
        {
            _platform = platform;
        }

        public Task<string> GetUserAgentAsync()
        {
            return _userAgent ??= GetUserAgentInternalAsync();
        }

        protected virtual Task<string> GetUserAgentInternalAsync()
        {
            var device = _platform.DeviceInfo;
            return Task.FromResult($"Mozilla/5.0 (Linux; {device.Manufacturer} {device.Model})");
        }
    }
}
