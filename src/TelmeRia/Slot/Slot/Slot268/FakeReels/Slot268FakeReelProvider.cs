/*
 * Supplies the fake reel strips for free spins by using the current response's free-spin mode id
 * as the key into the free-spin config's ScatterGameFakeReelItemById table, so each mode gets its
 * own strips.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.FakeReels;
using TelmeRia.Shared.Slot.SlotCommon.Slot268;

namespace TelmeRia.Slot.Slot.Slot268.FakeReels
{
    public class Slot268FakeReelProvider : IFakeReelsProvider
    {
        private readonly ISlot268FreeSpinConfig _freeSpinConfig;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot268FakeReelProvider(ISlot268FreeSpinConfig freeSpinConfig, IResponseProvider<SpinResponse> responseProvider)
        {
            _freeSpinConfig = freeSpinConfig;
            _responseProvider = responseProvider;
        }

        public List<List<int>> GetFakeReels()
        {
            return _freeSpinConfig.ScatterGameFakeReelItemById[_responseProvider.Current.freeSpinModeId].FakeReels;
        }
    }
}
