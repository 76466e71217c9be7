/*
 * Reuses the Slot212 jackpot data provider but swaps in a per-item provider fed by spin responses,
 * the start game response, the bet manager and two named conditions.
 */
namespace TelmeRia.Slot.Slot.Slot221.Jackpot
{
    using TelmeRia.Core.Conditions;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Shared.Slot.Components.Jackpot;
    using TelmeRia.Slot.Slot.Slot212.Jackpot;

    public class Slot221JackpotDataProvider : Slot212JackpotDataProvider
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot221JackpotDataProvider(IConditionProvider conditionProvider, IResponseProvider<SpinResponse> responseProvider)
            : base(conditionProvider)
        {
            _responseProvider = responseProvider;
        }

        /// <summary>
        /// Each call builds a new provider. The "JackpotUpdate" condition maps a spin response to
        /// an int, and "JackpotWin" is keyed on ProgressiveState.
        /// </summary>
        protected override IJackpotItemDataProvider CreateItemDataProvider(IJackpotItem item)
        {
            return new Slot221ProgressiveStateJackpotDataProvider(
                item,
                MachineEnvironment.EventAggregator,
                _responseProvider,
                StartGameResponse,
                MachineEnvironment.BetManager,
                ConditionProvider.GetCondition<ICondition<SpinResponse, int>>("JackpotUpdate"),
                ConditionProvider.GetGenericCondition<Slots.Common.API.Model.Machine.ProgressiveState>("JackpotWin"));
        }
    }
}
