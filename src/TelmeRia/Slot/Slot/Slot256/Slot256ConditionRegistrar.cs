/*
 * Builds the Slot256 conditions and registers each one under a string key in the given
 * IConditionProvider, so other components can look them up by name. Two examples are "IsFreeSpins"
 * and "IsSpecialWildsReceived", which Slot256SubstituteWildComponent reads. Conditions wrapped
 * with the spin response provider are evaluated against the current response. The others take
 * their argument from whoever evaluates them. The free-spin conditions are built once and then
 * reused, both as their own entries and inside the regular-spins composite.
 */
using System.Linq;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Components.FeatureBet;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot256
{
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class Slot256ConditionRegistrar : IConditionRegistrar
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly FeatureBetFeatureManager _betManager;

        public Slot256ConditionRegistrar(IResponseProvider<SpinResponse> responseProvider,
            IStartGameResponseProvider startGameResponseProvider, FeatureBetFeatureManager betManager)
        {
            _responseProvider = responseProvider;
            _startGameResponseProvider = startGameResponseProvider;
            _betManager = betManager;
        }

        public void RegisterConditions(IConditionProvider provider)
        {
            ICondition isFreeSpinsCondition =
                new IsFreeSpins<SpinResponse>().WrapWithProvider(_responseProvider);
            ICondition isFreeSpinsStartCondition =
                new IsFreeSpinsStart<SpinResponse>().WrapWithProvider(_responseProvider);
            // any: true makes the composite an OR of free spins and free-spins start, and
            // GetInverted negates it. "IsRegularSpins" therefore holds only when neither of them
            // holds.
            ICondition isRegularSpinsCondition = new CompositeCondition(
                any: true,
                innerConditions: new []
                {
                    isFreeSpinsCondition,
                    isFreeSpinsStartCondition
                })
                .GetInverted();

            // Holds when at least one progressive state in the response is filled.
            // Slot256JackpotStateController later takes the id of the first such filled state.
            provider.RegisterCondition(
                key: "IsAnyJackpot",
                condition: new ResponseFuncCondition<SpinResponse>((current, _) =>
                    current.GetProgressiveStates().Any(i => i.IsFilled())));

            provider.RegisterCondition(
                key: "JackpotUpdate",
                condition: new ValueCondition<SpinResponse, int>(true));

            provider.RegisterCondition(
                key: "JackpotWin",
                condition: new FuncCondition<ProgressiveState>(state =>
                    state.IsFilled()));

            provider.RegisterCondition(
                key: "IsFreeSpins",
                condition: isFreeSpinsCondition);

            provider.RegisterCondition(
                key: "IsRegularSpins",
                condition: isRegularSpinsCondition);

            // Reads the start-game response rather than a spin response, so it holds when the game
            // starts with free spins still pending in that response.
            provider.RegisterCondition(
                key: "OnStartCondition",
                condition: new FuncCondition(() => _startGameResponseProvider.Response.SpinResponse.FreeSpins.Count > 0));

            // Compares the spin's win with the total feature bet value. For example, a feature
            // value of 50 with a win of 80 satisfies it, while a win of exactly 50 does not.
            provider.RegisterCondition(
                key: "RandomSoundPlay",
                condition: new FuncCondition<SpinResponse>(r => _betManager.TotalFeatureValue < r.WinAmount));

            provider.RegisterCondition(
                key: "IsFreeSpinsEnd",
                condition: new IsFreeSpinsEnd<SpinResponse>());

            // Holds when GetDynamicIconIndexes on the current response returns any entries. It is
            // wrapped with the response provider, so callers evaluate it without passing a
            // response.
            provider.RegisterCondition(
                key: "IsSpecialWildsReceived",
                condition: new ResponseFuncCondition<SpinResponse>((c, _) =>
                    c.GetDynamicIconIndexes().Any()).WrapWithProvider(_responseProvider));
        }
    }
}
