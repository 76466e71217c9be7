/*
 * Worker that fills the free-spins engine with a random icon set. It reads the line and reel
 * counts of the engine at the configured EngineIndex and asks the range randomizer for a reel set
 * over the default free-spins icon range. It then gives that set to the icons switcher for the
 * same engine.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot277.Icons;
using TelmeRia.Slot.Slot.Slot273.Icons;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.FreeSpins;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins.Workers
{
    public class Slot277RandomReelSetWorker : IWorker
    {
        private readonly Slot277FreeSpinsConfig _freeSpinsConfig;
        private readonly Slot277ReelSetRangeRandomizer _reelSetRangeRandomizer;
        private readonly Slot273IconsSwitcher _iconsSwitcher;
        private readonly IMultiEngineSlotParams _multiEngineSlotParams;

        public Slot277RandomReelSetWorker(Slot277FreeSpinsConfig freeSpinsConfig, Slot277ReelSetRangeRandomizer reelSetRangeRandomizer, Slot273IconsSwitcher iconsSwitcher,IMultiEngineSlotParams multiEngineSlotParams)
        {
            _freeSpinsConfig = freeSpinsConfig;
            _reelSetRangeRandomizer = reelSetRangeRandomizer;
            _iconsSwitcher = iconsSwitcher;
            _multiEngineSlotParams = multiEngineSlotParams;
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            // EngineIndex picks both the parameters read here and the engine whose icons are
            // replaced, so the reel set's size matches that engine.
            var parameters = _multiEngineSlotParams.Params[_freeSpinsConfig.EngineIndex];
            
            var reelSet = _reelSetRangeRandomizer.RandomReelSet(parameters.LineCount, parameters.ReelCount,_freeSpinsConfig.FreeSpinsDefaultIconsRange);
            _iconsSwitcher.SetCurrentIconsForEngine(_freeSpinsConfig.EngineIndex,reelSet);
            // All work is synchronous and the token is not used.
            return Task.CompletedTask;
        }
    }
}
