using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.Common.Enums;
using ZALVETIA.Common.UI.Extensions;
using ZALVETIA.Common.UI.Model.Jackpot;
using ZALVETIA.Common.UI.ResourceHolders;
using ZALVETIA.Common.UI.UserInterface.Popup2;
using Slots.Common.StagesBase;
using Slots.Common.UserInterface.Icons.MachineIconFactory;
using Monosyne.Scene.V3.Layout;
using ZALVETIA.Common.UI.Helpers.GamePanel;
using Monosyne.Scene.Common;
using Slots.Common.CsmHandler;
using Monosyne.Scene.V3.Drawable;
using Monosyne.Scene.V3.Helpers;
using ZALVETIA.Common.UI.Services.Ui;
using Slots.Platform.Browser.Bridge.G2R;
using ZALVETIA.Common.UI.UserInterface.Jackpot.EligibleMachine;
using System.Collections.Generic;
using ZALVETIA.Common.UI.Core;
using Monosyne.Scene.V3.Helpers.Convertibles;
using ZALVETIA.Common.UI.ResourceHolders.MachineCards;
using static ZALVETIA.Common.UI.LayoutConstants;

namespace ZALVETIA.Common.UI.UserInterface.Jackpot
{
    /// <summary>
    /// Jackpot eligibility popup whose result is a double value handed back to the caller when it
    /// closes.
    /// </summary>
    public interface IEligibilityScreen : IPopupV3<double>
    {
        /// <summary>
        /// Replaces the shown eligibility data in one call, so bets, pools, machine sub type and
        /// the bet without jackpot stay consistent with each other.
        /// </summary>
        void UpdateEligibilityData(List<EligibleBet> bets, List<JackpotPoolInfo> jpPools, int machineSubTypeId, double betWithoutJackpot);
        /// <summary>
        /// Refreshes only the pool values and leaves the eligible bets as they were, for periodic
        /// prize updates.
        /// </summary>
        void UpdatePoolsData(List<JackpotPoolInfo> jpPools);
    }
}
