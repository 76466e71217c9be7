using System;
using System.Threading.Tasks;

namespace Slots.Common.Notifications.Remote.Appboy
{
    /// <summary>
    /// The Appboy (Braze) push service: started once, then told when the app goes to the
    /// background, comes back and closes, so pushes show only while the app is not in front.
    /// </summary>
    public interface IAppboyPushNotificationService : IDisposable
    {
        Task<bool> Initialize();

        void OnResumed();

        void OnPaused();

        void OnAppClosing();
    }
}
