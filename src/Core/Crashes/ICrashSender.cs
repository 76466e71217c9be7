using System;
using System.Threading.Tasks;

namespace Core.Crashes
{
    public interface ICrashSender
    {
        /// <summary>
        /// Raised with the report id before the report goes out.
        /// </summary>
        event Action<string> CrashSending;

        /// <summary>
        /// Sends one stored report; true when the receiver took it.
        /// </summary>
        Task<bool> SendAsync(CrashReport report);
    }
}
