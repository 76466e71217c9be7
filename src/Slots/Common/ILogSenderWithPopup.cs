using System.Threading.Tasks;

namespace Slots.Common
{
    /// <summary>
    /// Sends the app's logs to support, telling the player how it went in a popup; support popups call it on
    /// their hidden gesture.
    /// </summary>
    public interface ILogSenderWithPopup
    {
        Task SendLogsAsync();
    }
}
