using System;
using System.Threading.Tasks;
using Slots.Common.Managers.TotalRewardSocial;

namespace ZALVETIA.Common.Managers.TotalRewardSocial
{
    /// <summary>
    /// The platform's Total Rewards widget: the player's status and the rewards popup.
    /// </summary>
    public interface IIxroLixWidget
    {
        event Action StatusChanged;

        event Action DataUpdated;

        event Action PopupClosed;

        /// <summary>
        /// Completes with the first status the widget reports, or null when it reports an error.
        /// </summary>
        Task<TrsStatus> InitializeAsync(string trUrl, string appKey, string userId, string sessionId, string currency);

        TrsStatus CurrentStatus { get; }

        void OpenPopup(string deepLink = null);

        int GetStatusPointsForAmount(double amount);

        int GetRewardCreditsForAmount(double amount);

        void RefreshData();
    }
}
