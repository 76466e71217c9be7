/*
 * Recomputes egg values by multiplying each paytable entry by the current bet, first when the
 * game-init state is entered and again on each BetChanged message. Results are published through
 * IconValues, whose setter fires OnValuesChanged. The first computation happens only if Subscribe
 * ran before the init state is entered.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Slot.Slot218.DataProvider;

namespace TelmeRia.Slot.Slot.Slot218.IconsPriceProvider
{
    /// <summary>
    /// Works out bet-scaled egg values from the paytable on game start and on every bet change, and
    /// tells listeners.
    /// </summary>
    public class Slot218IconsValueProvider : ListenerSlotComponent,
        IIconsValueProvider,
        Slots.Common.IListener<BetChanged>
    {
        public event Action OnValuesChanged;
        
        /// <summary>
        /// Null until the first computation, so listeners reading it earlier get null.
        /// </summary>
        private IReadOnlyDictionary<int, long> _iconValues;
        private readonly ISlot218ResponseProvider _responseProvider;

        public IReadOnlyDictionary<int, long> IconValues
        {
            get => _iconValues;
            // Each set raises OnValuesChanged, even when the values are the same.
            set
            {
                _iconValues = value;
                OnValuesChanged?.Invoke();
            }
        }

        public Slot218IconsValueProvider(ISlot218ResponseProvider responseProvider)
        {
            _responseProvider = responseProvider;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.ParamedEntered += InitGameOnParamedEntered; 
        }

        public override void Unsubscribe()
        {
            // The guard lets Unsubscribe run even when no state machine was ever set.
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntered -= InitGameOnParamedEntered;
            }

            base.Unsubscribe();
        }

        public void Handle(BetChanged message)
        {
            // The paytable is read at call time, so it must already be loaded when the bet
            // changes.
            IconValues = CalculateIconPrices(_responseProvider.EggsPaytable, GetBet());
        }

        /// <summary>
        /// Builds a new dictionary on each call, so IconValues is replaced rather than mutated. An
        /// empty paytable yields an empty map.
        /// </summary>
        protected virtual Dictionary<int, long> CalculateIconPrices(
            IReadOnlyDictionary<int, int> iconsPaytable, double bet)
        {
            var result = new Dictionary<int, long>();
            foreach (var id in iconsPaytable.Keys)
            {
                // Paytable value times bet, cut toward zero to whole credits, e.g. 25 at bet 1.5
                // gives 37.
                var price = iconsPaytable[id] * bet;
                result.Add(id, (long) price);
            }

            return result;
        }

        protected virtual double GetBet()
        {
            return MachineEnvironment.BetManager.FeatureValue;
        }

        /// <summary>
        /// Both spin responses are ignored; only the paytable and the current bet feed the result.
        /// </summary>
        private void InitGameOnParamedEntered(SpinResponse current, SpinResponse previous)
        {
            IconValues = CalculateIconPrices(_responseProvider.EggsPaytable, GetBet());
        }
    }
}
