/*
 * Jackpot eligibility popup contract, built on IPopupV3<double>, that receives its data through
 * two separate update calls.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.Model.Jackpot;
using Slots.Common.StagesBase;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.Common;
using Monosyne.Scene.V3.Drawable;
using Monosyne.Scene.V3.Helpers;
using System.Collections.Generic;
using Monosyne.Scene.V3.Helpers.Convertibles;

namespace ZALVETIA.Common.UI.UserInterface.Jackpot
{
    public interface IEligibilityScreen : IPopupV3<double>
    {
        /// <summary>
        /// Full refresh in one call. It takes the eligible bets, the jackpot pools, a machine sub
        /// type id, and a bet amount named as excluding the jackpot part.
        /// </summary>
        void UpdateEligibilityData(List<EligibleBet> bets, List<JackpotPoolInfo> jpPools, int machineSubTypeId, double betWithoutJackpot);
        /// <summary>
        /// Narrower refresh that takes only the pool list and leaves the other
        /// UpdateEligibilityData inputs out.
        /// </summary>
        void UpdatePoolsData(List<JackpotPoolInfo> jpPools);
    }
}
