/*
 * Registers four named conditions that read the current spin response, so other components can
 * look them up by name. The footer components here fetch "IsFreeSpins" and "IsFreeSpinsEnd" by
 * these exact strings.
 */
using TelmeRia.Slot.Slot.Slot270.Configs;
using TelmeRia.Core;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot270
{
    internal class Slot270ConditionRegistrar : IConditionRegistrar
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot270ConditionRegistrar(IResponseProvider<SpinResponse> responseProvider)
        {
            _responseProvider = responseProvider;
        }

        public void RegisterConditions(IConditionProvider conditionProvider)
        {
            var isFreeSpinsCondition = new IsFreeSpins<SpinResponse>().WrapWithProvider(_responseProvider);
            var isFreeSpinsEndCondition = new IsFreeSpinsEnd<SpinResponse>().WrapWithProvider(_responseProvider);
            var isScatterCondition = new IsScatter<SpinResponse>().WrapWithProvider(_responseProvider);
            // "IsRegularSpins" is the inverse of the free-spins condition, not a separate check,
            // so the two are never satisfied at the same time.
            var inverseRegularSpinCondition = isFreeSpinsCondition.GetInverted();
            
            conditionProvider.RegisterCondition("IsFreeSpins", isFreeSpinsCondition);
            conditionProvider.RegisterCondition("IsRegularSpins", inverseRegularSpinCondition);
            conditionProvider.RegisterCondition("IsFreeSpinsEnd", isFreeSpinsEndCondition);
            conditionProvider.RegisterCondition("IsScatter", isScatterCondition);
        }
    }
}
