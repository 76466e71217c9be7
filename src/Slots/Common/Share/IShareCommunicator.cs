using System.Threading.Tasks;

namespace Slots.Common.Share
{
    /// <summary>
    /// Hands text to the platform's share sheet.
    /// </summary>
    public interface IShareCommunicator
    {
        bool CanShare { get; }

        /// <summary>True when the share sheet was shown.</summary>
        Task<bool> ShareAsync(ShareTextRequest request);
    }
}
