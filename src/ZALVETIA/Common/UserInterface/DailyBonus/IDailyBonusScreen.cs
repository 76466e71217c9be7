/*
 * Declares the daily bonus screen, a content view with a Unit result that raises spin, collect and
 * cancel events. Callers drive it through Show, an Update taking GameTime, SetScoreBarValues and
 * the awaitable FinishWithSegmentAsync. The file also holds the screen's animation state names and
 * an interface for a settable rotation angle.
 */
using System;
using System.Threading.Tasks;
using ZALVETIA.Common.Model.BoostMode.Model;
using ZALVETIA.Common.Model.DailyBonus;
using ZALVETIA.Common.UserInterface.Lobby.Items;
using ZALVETIA.Common.UserInterface.StatusBar;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Utils;
using Slots.Common.API.Model.DailyBonus;
using Slots.Common.Entities.Lobby.UserInfo;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UserInterface.DailyBonus
{
    /// <summary>
    /// Some Value strings differ from the member names, for example PressCollectButton maps to
    /// "PresCollect", so any lookup by string must use the attribute text.
    /// </summary>
    public enum DailyBonusScreenStates
    {
        [Value("StartAnimation")]
        StartAnimation,
        [Value("StopAnimation")]
        StopAnimation,
        [Value("PresCollect")]
        PressCollectButton,
        [Value("PresButtonSpin")]
        PressSpinButton,
    }

    public interface IDailyBonusScreen : IContentViewWithResult<Unit>
    {
        event Action SpinBtnClicked;
        event Action BonusCollected;
        event Action Canceled;

        bool BibIndicatorVisible { get; set; }
        /// <summary>
        /// IsStatusBenefitsMode and BoostType are write-only, so callers push this state into the
        /// screen and cannot read it back through the interface.
        /// </summary>
        bool IsStatusBenefitsMode { set; }
        BoostType BoostType { set; }

        void Show(DailyBonusInfoResponse dailyBonusInfo, ICurrentUserInfo userInfo);
        void Update(GameTime time);
        Task FinishWithSegmentAsync(DailyBonusWinInfo winInfo);

        void SetScoreBarValues(long dailyBonusAmount, long friendsBonusAmount,
            long friendsCount, long houseBonusAmount, long housePercent, int multiplier, long totalWinAmount);
    }

    public interface IRotateable
    {
        float Angle { get; set; }
    }
}
