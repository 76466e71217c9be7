using System.Threading.Tasks;

namespace ZALVETIA.Common.UserInterface
{
    /// <summary>
    /// Sends the app's logs to support; the support popups call it on their hidden gesture.
    /// </summary>
    public interface ILogSenderWithPopup
    {
        Task SendLogsAsync();
    }
}
