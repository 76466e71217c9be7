/*
 * Builds the free-spins start data from the current and previous spin responses. The awarded count
 * comes from the free-spin calculator, the total and mode id from the current response, and the
 * super flag from the named condition, read on each call.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Configuration;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.Start.Data
{
    public class Slot278FreeSpinsStartDataProvider
    {
        private readonly IFreeSpinCalculator _freeSpinCalculator;
        private readonly ICondition _isSuperFreeSpins;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot278FreeSpinsStartDataProvider(
            IConditionProvider conditionProvider,
            IFreeSpinCalculator freeSpinCalculator,
            IResponseProvider<SpinResponse> responseProvider)
        {
            _freeSpinCalculator = freeSpinCalculator;
            _responseProvider = responseProvider;
            _isSuperFreeSpins = conditionProvider.GetCondition<ICondition>("IsSuperFreeSpins");
        }

        public Slot278FreeSpinsStartDto GetData()
        {
            var previousSpinResponse = _responseProvider.Previous;
            var currentSpinResponse = _responseProvider.Current;
            var freeSpinsAmount = _freeSpinCalculator.CalculateFreeSpinsQuantity(currentSpinResponse, previousSpinResponse);

            // With no previous response, the current free spins count falls back to 0. The current
            // response is dereferenced directly, so it must be present when this runs.
            return new Slot278FreeSpinsStartDto(previousSpinResponse?.CurrentFreeSpins ?? 0, currentSpinResponse.TotalFreeSpins, freeSpinsAmount, currentSpinResponse.freeSpinModeId, _isSuperFreeSpins.IsSatisfied());
        }
    }
}
