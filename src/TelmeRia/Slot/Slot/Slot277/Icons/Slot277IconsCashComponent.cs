/*
 * Registers cash icons on selected reel engines and changes how their values refresh during super
 * free spins. At initialization, only engines whose index is in the static engine list get every
 * configured cash icon id registered on their icon model, at that id's price. On each update while
 * "IsSuperFreeSpins" holds, the controller receives a single total-bet value. That value comes
 * from the current response's total-bet-multiplier feature or, when that feature is absent, from
 * the average bet. Otherwise the base update runs.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.AverageBet;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using Slots.Common.API.Model.Machine;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot277.Icons
{
    public class Slot277IconsCashComponent : CashIconsComponent
    {
        private readonly IMultiIconModel _multiIconModel;
        private readonly IMultiReelEngine _multiReelEngine;
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly IResponseProvider<SpinResponse> _spinResponseProvider;
        private readonly IAverageBetDataProvider _averageBetProvider;
        /// <summary>
        /// Comes from a params array; when no indexes are given it is empty and InitializeCashIcons
        /// registers nothing.
        /// </summary>
        private readonly int[] _staticEngineIndexes;
        private readonly ICondition _superFreeSpinsCondition;

        public Slot277IconsCashComponent(
            IMultiIconModel multiIconModel,
            IMultiReelEngine multiReelEngine, 
            ICashIconsController cashIconsController, 
            IConditionProvider conditionProvider,
            IGameStateMachine<SpinResponse> stateMachine,
            IResponseProvider<SpinResponse> spinResponseProvider,
            IAverageBetDataProvider averageBetProvider,
            IList<int> iconsIds, 
            params int[] staticEngineIndexes) : base(cashIconsController, iconsIds)
        {
            _multiIconModel = multiIconModel;
            _multiReelEngine = multiReelEngine;
            _stateMachine = stateMachine;
            _spinResponseProvider = spinResponseProvider;
            _averageBetProvider = averageBetProvider;
            _staticEngineIndexes = staticEngineIndexes;
            _superFreeSpinsCondition = conditionProvider.GetCondition<ICondition>("IsSuperFreeSpins");
        }

        protected override void UpdateIcons()
        {
            // During super free spins the base update is skipped entirely; the return keeps it
            // from running after UpdateBet.
            if (_superFreeSpinsCondition.IsSatisfied())
            {
                CashIconsController.UpdateBet(GetTotalBetFeatureValue());
                return;
            }
            base.UpdateIcons();
        }

        protected override void InitializeCashIcons()
        {
            for (var i = 0; i < _multiReelEngine.EnginesCount; i++)
            {
                // Example: with EnginesCount 4 and indexes {0, 2}, engines 0 and 2 get every cash
                // icon and engines 1 and 3 get none.
                if(_staticEngineIndexes.Contains(i))
                {
                    for (var j = 0; j < CashIconIds.Count; j++)
                    {
                        var iconId = CashIconIds[j];
                        // The price is looked up once per engine and icon id pair.
                        var iconPrice = GetIconPrice(iconId);
                        // IconModels is indexed by engine index, so it must have an entry for each
                        // listed engine.
                        CashIconsController.RegisterIcon(_multiIconModel.IconModels[i], iconId, iconPrice);
                    }
                }
            }
        }

        private long GetTotalBetFeatureValue()
        {
            var totalBet = 0L;

            // Only the first total-bet-multiplier entry is used; with none, FirstOrDefault yields
            // null and the average bet is used.
            var totalBetMultiplierItemMessage = _spinResponseProvider.Current
                .GetTotalBetMultiplierFeature()
                .FirstOrDefault();

            if (totalBetMultiplierItemMessage == null)
            {
                // The cast to long drops any fraction, e.g. an average of 12.75 becomes 12.
                totalBet = (long) _averageBetProvider.GetAverageBet();
            }
            else
            {
                // The same truncation applies to the feature's total bet.
                totalBet = (long) totalBetMultiplierItemMessage.totalBet;
            }

            return totalBet;
        }
    }
}
