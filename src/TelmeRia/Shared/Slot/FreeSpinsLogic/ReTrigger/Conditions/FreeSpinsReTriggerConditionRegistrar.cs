using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.ReTrigger.Conditions
{
    /// <summary>
    /// Registers "IsFreeSpinsReTrigger", which holds when a scatter lands on a spin played inside free
    /// spins (the spin before it had free spins), read on the responses the provider holds.
    /// </summary>
    public class FreeSpinsReTriggerConditionRegistrar : IConditionRegistrar
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public FreeSpinsReTriggerConditionRegistrar(IResponseProvider<SpinResponse> responseProvider)
        {
            _responseProvider = responseProvider;
        }

        public void RegisterConditions(IConditionProvider conditionProvider)
        {
            var condition = new ResponseFuncCondition<SpinResponse>((c, p) => p != null && p.FreeSpins.Count > 0 && c.IsScatter)
                .WrapWithProvider(_responseProvider);
            conditionProvider.RegisterCondition(ConditionConstants.IsFreeSpinsReTrigger, condition);
        }
    }
}
