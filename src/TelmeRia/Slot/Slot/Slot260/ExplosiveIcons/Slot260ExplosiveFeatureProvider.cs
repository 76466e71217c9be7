/*
 * Turns the explosive-icons feature data of a spin response into Slot260ExplosiveIconsModel lists
 * for one bet id. If no bet id is given, the bet manager's current BetId is used. The code picks
 * the FREE_SPIN or REGULAR_SPIN entry, finds the timers for that bet, keeps the positions that
 * pass a predicate (all, not exploded, old or new) and turns each position into an item model.
 * GetExplosiveIcons and GetExplosiveIconsWithoutExploded switch to regular-spin data while the
 * "IsFreeSpinsEnd" condition holds. A missing mode entry or bet entry gives an empty icon list,
 * not null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.SlotCommon.Slot260;
using Slots.Common.API.Model.Machine.Features.ExplosiveIconsFeature;

namespace TelmeRia.Slot.Slot.Slot260.ExplosiveIcons
{
    using ExplosiveIcons = Slots.Common.API.Model.Machine.Features.ExplosiveIconsFeature.ExplosiveIcons;

    public class Slot260ExplosiveFeatureProvider
    {
        private readonly GameFeatureManager _betManager;
        private readonly ISlot260RegularConfig _regularConfig;
        private readonly ISlot260ExplosiveIconsConfig _explosiveIconsConfig;
        /// <summary>
        /// Looked up once in the constructor but checked again on each call, so its result follows
        /// the current game state.
        /// </summary>
        private readonly ICondition _isFreeSpinEnd;

        /// <summary>
        /// The same empty list object is returned for every empty result, so any change a caller
        /// makes to it would show up in later results.
        /// </summary>
        private readonly IList<Slot260ExplosiveIconsItemModel> _defaultItemModel = new List<Slot260ExplosiveIconsItemModel>();

        public Slot260ExplosiveFeatureProvider(
            GameFeatureManager betManager,
            ISlot260RegularConfig regularConfig,
            IConditionProvider conditionProvider, 
            ISlot260ExplosiveIconsConfig explosiveIconsConfig)
        {
            _betManager = betManager;
            _regularConfig = regularConfig;
            _explosiveIconsConfig = explosiveIconsConfig;
            _isFreeSpinEnd = conditionProvider.GetCondition<ICondition>("IsFreeSpinsEnd");
        }

        public Slot260ExplosiveIconsModel GetExplosiveIcons(SpinResponse spinResponse)
        {
            return GetExplosiveIcons(spinResponse, _betManager.BetId);
        }

        public Slot260ExplosiveIconsModel GetExplosiveIcons(SpinResponse spinResponse, int betId)
        {
            // While free spins are ending, this reads the regular-spin timers even if the response
            // still reports free spins. Otherwise it reads whichever mode
            // GetExplosiveIconsByCurrentBet picks.
            var explosiveIconsByCurrentBet = _isFreeSpinEnd.IsSatisfied()
                ? GetExplosiveIconsByCurrentBetBeforeFreeSpins(spinResponse, betId)
                : GetExplosiveIconsByCurrentBet(spinResponse, betId);

            // The predicate accepts every position, so all timers for the bet are returned,
            // exploded ones included.
            return new Slot260ExplosiveIconsModel(GetIcons(explosiveIconsByCurrentBet, icon => true));
        }

        public Slot260ExplosiveIconsModel GetExplosiveIconsWithoutExploded(SpinResponse spinResponse, int betId)
        {
            var explosiveIconsByCurrentBet = _isFreeSpinEnd.IsSatisfied()
                ? GetExplosiveIconsByCurrentBetBeforeFreeSpins(spinResponse, betId)
                : GetExplosiveIconsByCurrentBet(spinResponse, betId);

            // Same data source as GetExplosiveIcons, but positions whose timer has already
            // exploded are dropped.
            return new Slot260ExplosiveIconsModel(GetIcons(explosiveIconsByCurrentBet, icon => !icon.ExplosionTimer.Exploded));
        }

        public Slot260ExplosiveIconsModel GetOldExplosiveIcons(SpinResponse spinResponse)
        {
            return GetOldExplosiveIcons(spinResponse, _betManager.BetId);
        }

        public Slot260ExplosiveIconsModel GetOldExplosiveIcons(SpinResponse spinResponse, int betId)
        {
            // Unlike GetExplosiveIcons, this ignores the free-spins-end condition and always
            // follows the response's own mode.
            var currentBetIcons = GetExplosiveIconsByCurrentBet(spinResponse, betId);

            return new Slot260ExplosiveIconsModel(GetIcons(currentBetIcons, icon => icon.ExplosionTimer.Old));
        }
        
        /// <summary>
        /// Always reads regular-spin data for the current BetId, whatever the spin mode is.
        /// </summary>
        public Slot260ExplosiveIconsModel GetOldExplosiveIconsBeforeFreeSpins(SpinResponse spinResponse)
        {
            var currentBetIcons = GetExplosiveIconsByCurrentBetBeforeFreeSpins(spinResponse);

            return new Slot260ExplosiveIconsModel(GetIcons(currentBetIcons, icon => icon.ExplosionTimer.Old));
        }

        public Slot260ExplosiveIconsModel GetNewExplosiveIcons(SpinResponse spinResponse)
        {
            return GetNewExplosiveIcons(spinResponse, _betManager.BetId);
        }

        public Slot260ExplosiveIconsModel GetNewExplosiveIcons(SpinResponse spinResponse, int betId)
        {
            var currentBetIcons = GetExplosiveIconsByCurrentBet(spinResponse, betId);

            // New means the timer's Old flag is false, so this set and the old set together cover
            // every position for the bet.
            return new Slot260ExplosiveIconsModel(GetIcons(currentBetIcons, icon => !icon.ExplosionTimer.Old));
        }

        public Slot260ExplosiveIconsModel GetNewExplosiveIconsBeforeFreeSpins(SpinResponse spinResponse)
        {
            var currentBetIcons = GetExplosiveIconsByCurrentBetBeforeFreeSpins(spinResponse);

            // Complements GetOldExplosiveIconsBeforeFreeSpins over the same regular-spin data.
            return new Slot260ExplosiveIconsModel(GetIcons(currentBetIcons, icon => !icon.ExplosionTimer.Old));
        }

        private ExplosiveIcons GetExplosiveIconsByCurrentBet(SpinResponse spinResponse, int betId)
        {
            var res = spinResponse.GetExplosiveIconsFeature();

            // Free-spin data is read only when free spins exist and the round is not at their
            // start. For example, TotalFreeSpins 10 with IsBegin true still reads regular-spin
            // data.
            if (spinResponse.TotalFreeSpins > 0 &&
                !spinResponse.FreeSpins.IsBegin)
            {
                // Modes are matched against the enum member name as a string, such as "FREE_SPIN".
                var freeSpinsData = res.FirstOrDefault(e => e.GameMode == GameMode.FREE_SPIN.ToString());
                if (freeSpinsData == null)
                {
                    return null;
                }

                // Returns null if no entry has this bet id; GetIcons turns that null into the
                // empty list.
                return freeSpinsData.ExplosionTimersByBets.
                    FirstOrDefault(i => i.BetId == betId);
            }
            else
            {
                var regularSpinData = res.FirstOrDefault(e => e.GameMode == GameMode.REGULAR_SPIN.ToString());
                if (regularSpinData == null)
                {
                    return null;
                }

                return regularSpinData.ExplosionTimersByBets.
                    FirstOrDefault(i => i.BetId == betId);
            }
        }

        private ExplosiveIcons GetExplosiveIconsByCurrentBetBeforeFreeSpins(SpinResponse spinResponse)
        {
            return GetExplosiveIconsByCurrentBetBeforeFreeSpins(spinResponse, _betManager.BetId);
        }

        private ExplosiveIcons GetExplosiveIconsByCurrentBetBeforeFreeSpins(SpinResponse spinResponse, int betId)
        {
            // Ignores TotalFreeSpins and IsBegin and always takes the regular-spin entry.
            var res = spinResponse.GetExplosiveIconsFeature();

            var regularSpinData = res.FirstOrDefault(e => e.GameMode == GameMode.REGULAR_SPIN.ToString());
            if (regularSpinData == null)
            {
                return null;
            }

            return regularSpinData.ExplosionTimersByBets.
                FirstOrDefault(i => i.BetId == betId);
        }

        /// <summary>
        /// Filters before converting, so the predicate sees raw timers. Each kept position is
        /// turned into an index using the configured reel count and special exploding id.
        /// </summary>
        private IList<Slot260ExplosiveIconsItemModel> GetIcons(ExplosiveIcons explosiveIconsByCurrentBet, Func<ExplosiveTimersByPositions, bool> predicate)
        {
            if (explosiveIconsByCurrentBet != null)
            {
                // ToList builds a new list on each call, so this result is not shared with other
                // calls.
                return explosiveIconsByCurrentBet.ExplosionTimersByPositions.Where(predicate).
                    Select(i => new Slot260ExplosiveIconsItemModel(i.Position.GetIndex(_regularConfig.ReelCount, _explosiveIconsConfig.SpecialExplodingId), i.ExplosionTimer)).ToList();
            }
            return _defaultItemModel;
        }
        
        /// <summary>
        /// Member names must match the mode strings in the response, because matching uses
        /// ToString.
        /// </summary>
        private enum GameMode
        {
            REGULAR_SPIN,
            FREE_SPIN
        }
    }
}
