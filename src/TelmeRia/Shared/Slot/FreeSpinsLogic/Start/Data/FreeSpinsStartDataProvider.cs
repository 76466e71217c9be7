using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Configuration;

namespace TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data
{
    /// <summary>
    /// The free spins start data of the current spin: the spins played before it, its total, the spins
    /// it gives as the calculator counts them, and its free spins mode.
    /// </summary>
    public class FreeSpinsStartDataProvider : IFreeSpinsStartDataProvider
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IFreeSpinCalculator _calculator;

        public FreeSpinsStartDataProvider(IResponseProvider<SpinResponse> responseProvider, IFreeSpinCalculator calculator)
        {
            _responseProvider = responseProvider;
            _calculator = calculator;
        }

        public FreeSpinStartDto GetData()
        {
            var current = _responseProvider.Current;
            var previous = _responseProvider.Previous;
            return new FreeSpinStartDto(previous?.CurrentFreeSpins ?? 0, current.TotalFreeSpins,
                _calculator.CalculateFreeSpinsQuantity(current, previous), current.freeSpinModeId);
        }
    }
}
