/*
 * Builds the summary shown when free spins end, taking it from the current spin response or, when
 * that response already reports the default free-spin mode, from the one before it. The returned
 * record carries the chosen response's free spins amount, total free spins and mode id.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Data;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.FreeSpins;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins
{
    public class Slot277EndFreeSpinDataProvider
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot277FreeSpinsConfig _freeSpinsConfig;

        public Slot277EndFreeSpinDataProvider(
            IResponseProvider<SpinResponse> responseProvider,
            Slot277FreeSpinsConfig freeSpinsConfig)
        {
            _responseProvider = responseProvider;
            _freeSpinsConfig = freeSpinsConfig;
        }

        public EndFreeSpinDto GetData()
        {
            var response = _responseProvider.Current;
            // If the current response is back in the default mode, the free-spin figures are read
            // from Previous instead. For example, a current mode id equal to DefaultFreeSpinModeId
            // makes all three values come from the previous response.
            if (response.freeSpinModeId == _freeSpinsConfig.DefaultFreeSpinModeId)
            {
                response = _responseProvider.Previous;
            }
            return new EndFreeSpinDto(response.FreeSpinsAmount, response.TotalFreeSpins, response.freeSpinModeId);
        }
    }
}
