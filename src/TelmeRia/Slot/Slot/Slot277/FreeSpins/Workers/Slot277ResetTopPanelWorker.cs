/*
 * Worker that restores five top-panel values to their starting state. The counters come from
 * config defaults, the multiplier from the config entry of the current free-spin mode, and the bet
 * from the bet manager's TotalFeatureValue. The prize is set to zero.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot277.FreeSpins;
using TelmeRia.Shared.Managers;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.FreeSpins;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Scatter;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins.Workers
{
    public class Slot277ResetTopPanelWorker : IWorker
    {
        private const int EmptyPrizeValue = 0;
        private readonly IBetManagerProvider _betManagerProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot277FreeSpinsTopPanelScreen _topPanelScreen;
        
        private readonly Slot277FreeSpinsConfig _freeSpinsConfig;
        private readonly Slot277ScatterGameConfig _scatterGameConfig;

        public Slot277ResetTopPanelWorker(Slot277FreeSpinsTopPanelScreen topPanelScreen,
            Slot277FreeSpinsConfig freeSpinsConfig, Slot277ScatterGameConfig scatterGameConfig,
            IBetManagerProvider betManagerProvider, IResponseProvider<SpinResponse> responseProvider)
        {
            _topPanelScreen = topPanelScreen;
            _freeSpinsConfig = freeSpinsConfig;
            _scatterGameConfig = scatterGameConfig;
            _betManagerProvider = betManagerProvider;
            _responseProvider = responseProvider;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            ResetTopPanel();
            return Task.CompletedTask;
        }

        public void ResetTopPanel()
        {
            _topPanelScreen.SetFreeSpinsCounter(_freeSpinsConfig.DefaultFreeSpinCounterValue);
            _topPanelScreen.SetWildsCounter(_freeSpinsConfig.DefaultWildsCounterValue);
            // The multiplier depends on the current response, so one must be available before this
            // runs.
            _topPanelScreen.SetFreeSpinsMultiplier(GetDefaultMultiplier());
            // The bet is read from the bet manager at the moment of the reset.
            _topPanelScreen.SetBetValue(_betManagerProvider.BetManager.TotalFeatureValue);
            _topPanelScreen.SetFreeSpinPrize(EmptyPrizeValue);
        }

        private double GetDefaultMultiplier()
        {
            // First throws InvalidOperationException if the current freeSpinModeId has no
            // configured type; e.g. mode 2 returns the DefaultFreeSpinsMultiplier of the type
            // whose FreeSpinsType is 2.
            return _freeSpinsConfig.FreeSpinsTypes.First(i => i.FreeSpinsType == _responseProvider.Current.freeSpinModeId).DefaultFreeSpinsMultiplier;
        }
    }
}
