/*
 * Tracks which bonus boosts are active and picks a dimmed boost state for display. On entering the
 * init-game or stop state, the active list is rebuilt from the spin response's bonus-boost
 * feature, and AddBoost appends to that list. GetDimmedState then compares the active boosts
 * against four fixed boost ids and returns one of the inactive ones at random. ActiveBoosts stays
 * null until the first state entry, so AddBoost and GetDimmedState depend on that event having run
 * first.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon.Slot166;
using Monosyne.Ext;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot166.Progress
{
    using System;
    using System.Collections;

    using TelmeRia.Slot.Components;

    public class Slot166BoostComponent : SlotComponent
    {
        /// <summary>
        /// Ids of the four boosts that can be shown, built once in the constructor from the WHEEL
        /// 1, WHEEL 2, COINS 1 and STARS 1 type and value pairs.
        /// </summary>
        private IList<string> _possibleBoosts;
        public IList<BonusBoostItem> ActiveBoosts { get; private set; }

        public Slot166BoostComponent()
        {
            InitializeBoosts();
        }

        private void InitializeBoosts()
        {
            _possibleBoosts = new List<string>
            {
                Slot166BoostsHelper.GetBoostId("WHEEL", 1),
                Slot166BoostsHelper.GetBoostId("WHEEL", 2),
                Slot166BoostsHelper.GetBoostId("COINS", 1),
                Slot166BoostsHelper.GetBoostId("STARS", 1)
            };
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.ParamedEntered += InitGameParamedEntered;
            // Stop uses the same handler, so the boost list is refreshed after every spin stop as
            // well as at game init.
            GameStateMachine.Stop.ParamedEntered += InitGameParamedEntered;
        }

        public override void Unsubscribe()
        {
            // Only detaches when a state machine exists; base cleanup runs either way.
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntered -= InitGameParamedEntered;
                GameStateMachine.Stop.ParamedEntered -= InitGameParamedEntered;
            }

            base.Unsubscribe();
        }

        private void InitGameParamedEntered(SpinResponse current, SpinResponse previous)
        {
            SetBoosts(current);
        }

        private void SetBoosts(SpinResponse current)
        {
            // Null propagation gives null values when the response, its feature list or a matching
            // feature is absent; only the first matching feature is read.
            var values = (current?.Features?.FirstOrDefault(item => item.TriggerType == "BONUS_BOOST_FEATURE"))?.Values;
            // An absent feature yields an empty list, so ActiveBoosts is non-null once this has
            // run; each item is rebuilt as a new BonusBoostItem in a fresh list that AddBoost can
            // extend.
            ActiveBoosts = (values ?? new List<object>()).Cast<BonusBoostItem>()
                .Select(item => new BonusBoostItem(item.BoostType, item.BoostValue)).ToList();
        }

        public void AddBoost(BonusBoostItem boost)
        {
            ActiveBoosts.Add(boost);
        }

        public string GetDimmedState()
        {
            // Only boosts not already active can be shown dimmed; if all four are active the choice
            // falls back to the full list of possible boosts.
            var dimmedBoosts = _possibleBoosts
                .Except(ActiveBoosts.Select(item =>
                        Slot166BoostsHelper.GetBoostId(item.BoostType, item.BoostValue)))
                .ToArray();
            if (dimmedBoosts.Length == 0)
            {
                dimmedBoosts = _possibleBoosts.ToArray();
            }
            var random = new Random();
            // Example: with WHEEL 1 and COINS 1 active, the candidates are WHEEL 2 and STARS 1;
            // Next(0, 2) returns 0 or 1, and the result is "dimmed_" followed by that id.
            return $"dimmed_{dimmedBoosts[random.Next(0, dimmedBoosts.Length)]}";
        }
    }
}
