/*
 * Registers five named conditions on spin responses. The free-spins and free-spins-end conditions
 * are wrapped with the response provider. The others are function conditions that test the
 * response argument c. The explosion and regular-spin conditions also call
 * isFreeSpins.IsSatisfied, which reads the provider's current response rather than c.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot260.Conditions
{
    internal class Slot260ConditionRegistrar : IConditionRegistrar
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly GameFeatureManager _betManager;

        public Slot260ConditionRegistrar(IResponseProvider<SpinResponse> responseProvider, GameFeatureManager betManager)
        {
            _responseProvider = responseProvider;
            _betManager = betManager;
        }

        public void RegisterConditions(IConditionProvider conditionProvider)
        {
            var isFreeSpins = new IsFreeSpins<SpinResponse>().WrapWithProvider(_responseProvider);
            var isFreeSpinsEnd = new IsFreeSpinsEnd<SpinResponse>().WrapWithProvider(_responseProvider);

            // The response argument is ignored, so the result depends only on the provider's
            // current response.
            var isRegularSpins = new ResponseFuncCondition<SpinResponse>(
                (c, _) => !isFreeSpins.IsSatisfied());

            // IsNullOrEmpty treats a null icon list the same as an empty one. An explosion needs
            // at least one dynamic icon outside free spins.
            var isExplosionCondition = new ResponseFuncCondition<SpinResponse>(
                (c, _) => !c.GetDynamicIcons().IsNullOrEmpty() && !isFreeSpins.IsSatisfied());

            // This is true only when there are dynamic icons, TotalFreeSpins is zero or below, and
            // the response's bet id equals the feature manager's BetId. For example, a response
            // with TotalFreeSpins of 3 fails.
            var isWildsExistCondition = new ResponseFuncCondition<SpinResponse>(
                (c, _) => !c.GetDynamicIcons().IsNullOrEmpty() && c.TotalFreeSpins <= 0 && c.Bet.Id == _betManager.BetId);

            conditionProvider.RegisterCondition("IsFreeSpins", isFreeSpins);
            conditionProvider.RegisterCondition("IsExplosion", isExplosionCondition);
            conditionProvider.RegisterCondition("IsWildsExist", isWildsExistCondition);
            conditionProvider.RegisterCondition("IsRegularSpins", isRegularSpins);
            conditionProvider.RegisterCondition("IsFreeSpinsEnd", isFreeSpinsEnd);
        }
    }
}
