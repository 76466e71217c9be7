using Slots.Common.DeviceInfo;

namespace Slots.Common.Notifications.Remote
{
    /// <summary>
    /// Who the push service knows the player as: the device's user guid.
    /// </summary>
    public class PushUserInfo
    {
        private readonly UserSettings _userSettings;

        public PushUserInfo(UserSettings userSettings)
        {
            _userSettings = userSettings;
        }

        public string Alias => _userSettings.Guid;
    }
}
