/*
 * Registers named conditions with a condition provider. Most of them are lambdas that read the
 * response, bet manager, start-game response or slot state when they are evaluated, not when they
 * are registered. The free-spin and bonus conditions are built once and used twice: they are
 * registered under their own names and are also passed into the composite "IsRegularSpins" check.
 * That way all three names judge the same current response.
 */
using TelmeRia.Core;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components.FeatureBet;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot221
{
    public class Slot221ConditionRegistrar : IConditionRegistrar
    {
        /// <summary>
        /// These are the sources the registered lambdas read later, so each condition reflects
        /// whatever they hold at evaluation time.
        /// </summary>
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IBetManagerProvider _betManagerProvider;
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly ISlotStateProvider _stateProvider;

        public Slot221ConditionRegistrar(
            IResponseProvider<SpinResponse> responseProvider,
            IBetManagerProvider betManagerProvider,
            IStartGameResponseProvider startGameResponseProvider,
            ISlotStateProvider stateProvider)
        {
            _responseProvider = responseProvider;
            _betManagerProvider = betManagerProvider;
            _startGameResponseProvider = startGameResponseProvider;
            _stateProvider = stateProvider;
        }

        public void RegisterConditions(IConditionProvider provider)
        {
            var isFreeSpins = new IsFreeSpins<SpinResponse>().WrapWithProvider(_responseProvider);
            var isBonus = new FuncCondition(() => _responseProvider.Current.IsBonus);
            
            provider.RegisterCondition("JackpotWin", new FuncCondition<ProgressiveState>(state=> state.currentProgress > 0));
            provider.RegisterCondition("JackpotUpdate", new ValueCondition<SpinResponse, int>(true));
            provider.RegisterCondition("IsFreeSpins", isFreeSpins);
            // True when the total feature value is below the spin's win amount. The explicit cast
            // needs the active bet manager to be a FeatureBetFeatureManager; any other type throws
            // InvalidCastException when the condition is evaluated.
            provider.RegisterCondition("RandomSoundPlay",
                new FuncCondition<SpinResponse>(r => ((FeatureBetFeatureManager)_betManagerProvider.BetManager).TotalFeatureValue < r.WinAmount));
            
            // True when the start-game response already carries pending free spins.
            var onStartCondition = new FuncCondition(() => _startGameResponseProvider.Response.SpinResponse.FreeSpins.Count > 0);
            provider.RegisterCondition("OnStartCondition", onStartCondition);

            provider.RegisterCondition("IsRegularSpins", new FuncCondition(() => IsRegularSpin(isFreeSpins, isBonus)));
            provider.RegisterCondition("IsBonus", isBonus);
        }

        /// <summary>
        /// A spin counts as regular only if every check is false. The checks are: free spins by
        /// condition, a non-empty free-spin list on the current response, autospins on, and bonus.
        /// If any one is true, the spin is not regular.
        /// </summary>
        private bool IsRegularSpin(ICondition fsCondition, ICondition bonusCondition)
        {
            var isFsByCondition = fsCondition.IsSatisfied();
            var isBonusByCondition = bonusCondition.IsSatisfied();
            var isFsByResponse = _responseProvider.Current.FreeSpins.Count > 0;
            var isAutosSpins = _stateProvider.IsAutospins;
            
            return !isFsByCondition && !isFsByResponse && !isAutosSpins && !isBonusByCondition;
        }
    }
}
