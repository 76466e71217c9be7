/*
 * Shows a popup of jackpot bet options and closes with the chosen bet as its double result.
 * UpdateEligibilityData stores the bets, pools, subtype id and no-jackpot bet, then sets the icon,
 * button bet texts and pool prize texts, and locks unavailable bets. UpdatePoolsData refreshes
 * only the prize texts. _eligibleItems, which this class only reads, maps pool names to their UI
 * items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UI.UserInterface.Jackpot;
using ZALVETIA.Common.UI.Model.Jackpot;
using Slots.Common.StagesBase;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Events;

namespace ZALVETIA.Common.UserInterface.Jackpot
{
    public abstract class JackpotEligibilityScreenBase : PopupV3Layout<double>, IEligibilityScreen
    {

        private const string ClosedJackpotText = "CLOSED";

        protected int _machineSubTypeId;

        private List<EligibleBet> _bets = new List<EligibleBet>();
        private List<JackpotPoolInfo> _jpPools = new List<JackpotPoolInfo>();

        /// <summary>
        /// Tooltip shown last, hidden before another is shown so only one is visible at a time.
        /// </summary>
        private ControlNode _lastTooltipShown;

        protected Dictionary<JackpotPoolName, EligibleItem> _eligibleItems
            = new Dictionary<JackpotPoolName, EligibleItem>();

        /// <summary>
        /// Returned when a chosen pool has no eligible bet, and shown as the bet text of the None
        /// pool.
        /// </summary>
        private double _betWithoutJackpot;

        protected JackpotEligibilityScreenBase(ContainerNode node) : base(node) { }

        public void UpdateEligibilityData(List<EligibleBet> bets, List<JackpotPoolInfo> jpPools, int machineSubTypeId, double betWithoutJackpot)
        {
            _machineSubTypeId = machineSubTypeId;

            _bets = bets;
            _jpPools = jpPools;
            _betWithoutJackpot = betWithoutJackpot;

            InitScreen();
        }

        public void UpdatePoolsData(List<JackpotPoolInfo> jpPools)
        {
            _jpPools = jpPools;

            SetJackpotPools();
        }

        private void InitScreen()
        {
            // The returned task is not awaited, so the icon may finish after the texts below are
            // set.
            SetIconAsync();

            SetBetsValue();
            SetJackpotPools();

            // Runs after the texts are set, so locked items still show their values.
            TryToLockUnavailableBets();
        }

        private void TryToLockUnavailableBets()
        {
            foreach (var bet in _bets)
            {
                if (!bet.IsAvailable)
                {
                    // The indexer needs an item for the pool of every unavailable bet; the null
                    // check only covers an entry stored as null.
                    var eligibleItem = _eligibleItems[bet.PoolName];
                    if (eligibleItem != null)
                    {
                        eligibleItem.ButtonStateAction();
                        eligibleItem.IsAvailable = false;
                    }
                }
            }
        }

        protected abstract Task SetIconAsync();

        /// <summary>
        /// Set bet values based on eligibility
        /// </summary>
        private void SetBetsValue()
        {
            // Every enum value is tried, and pools with no UI item are skipped.
            foreach (var poolType in Enum.GetValues(typeof(JackpotPoolName)))
            {
                if (_eligibleItems.ContainsKey((JackpotPoolName) poolType))
                {
                    _eligibleItems[(JackpotPoolName)poolType].ButtonText.TextRenderer.Text = GetBetValue((JackpotPoolName)poolType);
                }
            }
        }

        private string GetBetValue(JackpotPoolName poolName)
        {
            //base pool 
            if (poolName == JackpotPoolName.None)
            {
                return _betWithoutJackpot.ToCommaSeparatedString();
            }

            // With duplicate pool names the first bet wins; no match leaves the button text empty.
            var eligibleBet = _bets.FirstOrDefault(item => item.PoolName == poolName);

            return eligibleBet == null
                ? string.Empty
                : eligibleBet.Bet.ToCommaSeparatedString();
        }

        private void SetJackpotPools()
        {
            foreach (var poolType in Enum.GetValues(typeof(JackpotPoolName)))
            {
                // None is the base pool and has no prize text.
                if (_eligibleItems.ContainsKey((JackpotPoolName)poolType) 
                    && (JackpotPoolName) poolType != JackpotPoolName.None)
                {
                    _eligibleItems[(JackpotPoolName)poolType].PoolText.TextRenderer.Text =
                        GetPoolValue((JackpotPoolName)poolType);
                }
            }
        }

        private string GetPoolValue(JackpotPoolName poolName)
        {
            var pool = _jpPools.FirstOrDefault(pl => pl.Name == poolName);

            // A missing pool and a Closed pool both show "CLOSED" instead of a prize.
            return pool != null && pool.Status != PoolStatus.Closed
                ? pool.Prize.ToCommaSeparatedString()
                : ClosedJackpotText;
        }

        protected void BetChosen(JackpotPoolName poolName)
        {
            var eligibleBet = _bets.FirstOrDefault(item => item.PoolName == poolName);

            // For example the None pool, which has no eligible bet, closes with the no-jackpot
            // bet.
            if (eligibleBet == null)
            {
                Close(_betWithoutJackpot);
                return;
            }

            if (eligibleBet.IsAvailable)
            {
                Close(eligibleBet.Bet);
            }
            else
            {
                // An unavailable bet keeps the popup open and explains itself through its tooltip.
                ShowTooltipInfo(poolName);
            }
        }

        private void ShowTooltipInfo(JackpotPoolName poolName)
        {
            _lastTooltipShown?.StateMachine.SendEvent(
                new ParamEvent<string>("tooltip_hide"));

            _eligibleItems[poolName].TooltipObject.StateMachine.SendEvent(
                new ParamEvent<string>("tooltip_show"));

            _lastTooltipShown = _eligibleItems[poolName].TooltipObject;
        }

        public override bool OnNavigateBack()
        {
            // Dismissal yields 0 as the result; returning true marks the back press as handled.
            Close(0d);
            return true;
        }

        public override void Close()
        {
            Close(0d);
        }
    }
}
