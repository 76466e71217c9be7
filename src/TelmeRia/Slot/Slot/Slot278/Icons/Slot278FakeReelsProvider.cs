/*
 * Builds the fake reel strips for free spins from one of two sources. While the IsSuperFreeSpins
 * condition holds, it takes the fake free spin reels configured for the super free spins mode id.
 * Otherwise it takes the spun free spin reels of the regular engine's game config. Either set then
 * goes through a ShiftIconsConfigReelsPreparer with the regular engine's slot parameters.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.FakeReels;
using TelmeRia.Slot.Slot.Slot278.Configuration;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot278.Icons
{
    public class Slot278FakeReelsProvider : IFakeReelsProvider
    {
        private readonly IConditionProvider _conditionProvider;
        private readonly ISlot278Config _config;
        private readonly IMultiGameConfig _multiGameConfig;
        private readonly IMultiEngineSlotParams _slotParams;

        private readonly ICondition _isSuperFs;
        private readonly IConfigReelsPreparer _reelsPreparer;

        public Slot278FakeReelsProvider(IConditionProvider conditionProvider, ISlot278Config config, IMultiGameConfig multiGameConfig, IMultiEngineSlotParams slotParams)
        {
            _conditionProvider = conditionProvider;
            _config = config;
            _multiGameConfig = multiGameConfig;
            _slotParams = slotParams;
            _isSuperFs = _conditionProvider.GetCondition<ICondition>("IsSuperFreeSpins");
            _reelsPreparer = new ShiftIconsConfigReelsPreparer();
        }

        public List<List<int>> GetFakeReels()
        {
            int[][] reels;

            // Evaluated on each call, so the source follows the condition at the moment the reels
            // are requested.
            if (_isSuperFs.IsSatisfied())
            {
                // Each inner sequence is copied into an array to give the int[][] shape that the
                // preparer takes.
                reels = _config.FakeReelsConfig.FakeFreeSpinReels[_config.SuperFreeSpinsModeId]
                    .Select(i => i.ToArray())
                    .ToArray();
            }
            else
            {
                reels = _multiGameConfig.GameConfigs[_config.RegularEngineIndex].FreeSpinConfig.SpinedReels;
            }

            // The regular engine's parameters are used in both branches, super free spins
            // included.
            return _reelsPreparer.PrepareReels(reels, _slotParams.Params[_config.RegularEngineIndex]);
        }
    }
}
