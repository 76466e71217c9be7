/*
 * Builds popup data for the scatter game by reading the free-spin mode id from the current
 * response. It looks that id up in both the regular and the super free-spins configs. Either entry
 * is left at its default when no configured type has that id.
 */
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.FreeSpins;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.SuperFreeSpins;

namespace TelmeRia.Slot.Slot.Slot277.ScatterGame
{
    public class Slot277ScatterGamePopupDataProvider
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot277FreeSpinsConfig _freeSpinsConfig;
        private readonly Slot277SuperFreeSpinsConfig _superFreeSpinsConfig;

        public Slot277ScatterGamePopupDataProvider(IResponseProvider<SpinResponse> responseProvider, Slot277FreeSpinsConfig freeSpinsConfig, Slot277SuperFreeSpinsConfig superFreeSpinsConfig)
        {
            _responseProvider = responseProvider;
            _freeSpinsConfig = freeSpinsConfig;
            _superFreeSpinsConfig = superFreeSpinsConfig;
        }

        public Slot277ScatterGamePopupDto GetData()
        {
            // Both lookups match FreeSpinsType against this same id, so one id may find an entry
            // in one config, in both, or in neither.
            int freeSpinsModeId = _responseProvider.Current.freeSpinModeId;
            return new Slot277ScatterGamePopupDto()
            {
                FreeSpinType = _freeSpinsConfig.FreeSpinsTypes.FirstOrDefault(t => t.FreeSpinsType == freeSpinsModeId),
                SuperFreeSpinType = _superFreeSpinsConfig.SuperFreeSpinTypes.FirstOrDefault(t => t.FreeSpinsType == freeSpinsModeId)
            };
        }
    }
}
