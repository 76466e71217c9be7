/*
 * Registers one condition, "IsRegularSpins", built by inverting a composite of a free-spin check
 * and a scatter check on the start-game spin response.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;

namespace TelmeRia.Slot.Slot.Slot263
{
    internal class Slot263ConditionRegistrar : IConditionRegistrar
    {
        private readonly IStartGameResponseProvider _startGame;

        public Slot263ConditionRegistrar(
            IStartGameResponseProvider startGame
        )
        {
            _startGame = startGame;
        }

        public void RegisterConditions(IConditionProvider provider)
        {
            // The lambdas capture the provider, not the response, so each evaluation reads
            // whatever Response holds at that moment.
            var isScatter = new FuncCondition(() => _startGame.Response.SpinResponse.IsScatter);
            var isFreeSpin = new FuncCondition(() => _startGame.Response.SpinResponse.FreeSpins.Count > 0);
            // The leading true sets how CompositeCondition combines the two checks, and
            // GetInverted then flips that combined result.
            var isRegularSpins =
                new CompositeCondition(true, isFreeSpin, isScatter)
                    .GetInverted();

            provider.RegisterCondition("IsRegularSpins", isRegularSpins);
        }
    }
}
