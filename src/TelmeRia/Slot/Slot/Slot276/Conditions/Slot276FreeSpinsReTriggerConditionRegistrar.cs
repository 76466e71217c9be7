/*
 * Registers the "IsFreeSpinsReTrigger" condition, which holds when IsFreeSpinsNow is satisfied and
 * the current response is a scatter. The condition is wrapped with the response provider so that
 * it is evaluated against the current response.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot276.Conditions
{
    public class Slot276FreeSpinsReTriggerConditionRegistrar : IConditionRegistrar
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private ICondition _isFreeSpinsNow;

        public Slot276FreeSpinsReTriggerConditionRegistrar(IResponseProvider<SpinResponse> responseProvider)
        {
            _responseProvider = responseProvider;
        }

        public void RegisterConditions(IConditionProvider conditionProvider)
        {
            // IsFreeSpinsNow must already be registered when this runs. It is stored in a field
            // and re-evaluated each time the new condition is checked.
            _isFreeSpinsNow = conditionProvider.GetCondition<ICondition>(Slot276ConditionsConstants.IsFreeSpinsNow);
            // The previous response is ignored. The && short-circuits, so IsScatter is read only
            // while free spins are active.
            var condition = new ResponseFuncCondition<SpinResponse>((c, p) => _isFreeSpinsNow.IsSatisfied() && c.IsScatter).WrapWithProvider(_responseProvider);
            conditionProvider.RegisterCondition("IsFreeSpinsReTrigger", condition);
        }
    }
}
