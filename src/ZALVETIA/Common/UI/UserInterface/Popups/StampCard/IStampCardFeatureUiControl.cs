/*
 * Stamp card view with toggle and info events, a state, two timers, an expected reward, stamp
 * quantities and counts, card size and a promo multiplier.
 */
using System;
using System.Collections.Generic;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.Popups.StampCard
{
    public interface IStampCardFeatureUiControl
    {
        event Action ToggleState;

        event Action ShowInfo;

        AbstractNode Node { get; }

        void SetState(StampCardUiState state);

        void UpdateSettingsTimer(TimeSpan remainingTime);

        void UpdateCardTimer(TimeSpan remainingTime);

        void SetExpectedReward(double coins);

        void SetStampQuantities(IList<double> quantities, double totalCoins);

        /// <summary>
        /// SetStamps takes collected, maximum and total counts as three separate ints.
        /// </summary>
        void SetStamps(int collected, int maxStamps, int total);

        void ToggleCardState(bool large);

        void SetPromoMultiplier(double percent);
    }
}
