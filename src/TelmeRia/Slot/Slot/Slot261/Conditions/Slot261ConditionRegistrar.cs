/*
 * Registers four named conditions that the Slot261 state machine looks up by name. One composite
 * condition combines the free-spin and free-spin-start checks, both bound to the response
 * provider. The same instance backs "IsWalkingIconsStick" and, through GetInverted,
 * "IsSpinProgressActive".
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot261.Conditions
{
    public class Slot261ConditionRegistrar : IConditionRegistrar
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot261ConditionRegistrar(IResponseProvider<SpinResponse> responseProvider)
        {
            _responseProvider = responseProvider;
        }

        public void RegisterConditions(IConditionProvider conditionProvider)
        {
            var fsStartOrCountCondition = new CompositeCondition(true, 
                new IsFreeSpins<SpinResponse>().WrapWithProvider(_responseProvider),
                new IsFreeSpinsStart<SpinResponse>().WrapWithProvider(_responseProvider)); 
            
            // Bound to the response provider, so it is evaluated against the current spin
            // response.
            conditionProvider.RegisterCondition("IsScatter", new IsScatter<SpinResponse>()
                .WrapWithProvider(_responseProvider));
            
            // Unlike the other entries, this IsFreeSpins condition is registered without
            // WrapWithProvider, so it is not bound to the response provider.
            conditionProvider.RegisterCondition("IsWalkingIcons", new IsFreeSpins<SpinResponse>());
            conditionProvider.RegisterCondition("IsWalkingIconsStick", fsStartOrCountCondition);
            
            // Built from the same composite instance as "IsWalkingIconsStick", so the two
            // registered conditions give opposite results for the same response.
            conditionProvider.RegisterCondition("IsSpinProgressActive", 
                fsStartOrCountCondition.GetInverted());
        }
    }
}
