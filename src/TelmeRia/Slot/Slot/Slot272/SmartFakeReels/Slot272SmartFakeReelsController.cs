/*
 * Controls the fake reel strips spun by the engines listed in the diagonal engine strip, and
 * whether those engines run in step. Default strips are the configured base-game or free-spin
 * strips with the mystery symbol removed. Smart strips replace the mystery symbol with the icon
 * the current spin response maps it to, and then put the engines out of step. When the engine
 * interactor reports an engine stop, that engine is desynchronized, and once the whole slot has
 * stopped the default strips for the mode the response indicates are restored. Dispose removes the
 * event subscription.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Minigame;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot272.Battle.StickyIcons.EngineInteractor;
using TelmeRia.Slot.Slot.Slot272.Config.Regular;
using TelmeRia.Slot.Slot.Slot272.ReelsEngine;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using ReelsEngine;
using Slots.Common.StagesBase;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot272.SmartFakeReels
{
    internal class Slot272SmartFakeReelsController : ISlot272SmartFakeReelsController, IDisposable
    {
        private readonly ISlot272RegularConfig _regularConfig;
        private readonly Slot272EngineInteractor _engineInteractor;
        private readonly Slot272ReelEngineSynchronizer _reelEngineSynchronizer;
        private readonly IFramePulse _framePulse;
        private readonly IStageHolder _stageHolder;
        private readonly IConfigReelsPreparer _configReelsPreparer;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IConditionProvider _conditionProvider;
        private readonly IMultiReelEngine _reelEngine;
        private readonly IMultiEngineIconEnumerators _iconEnumerators;
        private readonly IMultiGameConfig _gameConfig;
        private readonly Lazy<List<ReelEngine>> _reelEngines;
        private readonly Lazy<List<IIconEnumerator>> _slotIconEnumerators;
        private readonly Lazy<List<IGameConfig>> _slotGameConfigs;

        public Slot272SmartFakeReelsController(ISlot272RegularConfig regularConfig, Slot272EngineInteractor engineInteractor, Slot272ReelEngineSynchronizer reelEngineSynchronizer, IFramePulse framePulse, IStageHolder stageHolder, IConfigReelsPreparer configReelsPreparer, IResponseProvider<SpinResponse> responseProvider, IConditionProvider conditionProvider, IMultiReelEngine reelEngine, IMultiEngineIconEnumerators iconEnumerators, IMultiGameConfig gameConfig)
        {
            _regularConfig = regularConfig;
            _engineInteractor = engineInteractor;
            _reelEngineSynchronizer = reelEngineSynchronizer;
            _engineInteractor.EngineStopped += OnEngineStopped;
            _framePulse = framePulse;
            _stageHolder = stageHolder;
            _configReelsPreparer = configReelsPreparer;
            _responseProvider = responseProvider;
            _conditionProvider = conditionProvider;
            _reelEngine = reelEngine;
            _iconEnumerators = iconEnumerators;
            _gameConfig = gameConfig;
            // Flattens the diagonal strip's engine indices and sorts them, so {{2,0},{1}} gives
            // [0,1,2], and duplicates are kept. The three lazy lists below all use this order, so
            // position i in each refers to the same engine, and they are resolved on first use
            // rather than here.
            var enginesIndexes = _regularConfig.DiagonalEngineStrip.SelectMany(x => x).OrderBy(x => x).ToList();
            _reelEngines = new Lazy<List<ReelEngine>>(() => enginesIndexes.Select(i => _reelEngine.ReelEngines[i]).ToList());
            _slotIconEnumerators = new Lazy<List<IIconEnumerator>>(() => enginesIndexes.Select(i => _iconEnumerators.IconEnumerators[i]).ToList());
            _slotGameConfigs = new Lazy<List<IGameConfig>>(() => enginesIndexes.Select(i => _gameConfig.GameConfigs[i]).ToList());
        }

        private void OnEngineStopped(Slot272IconDescriptor descriptor, CancellationToken token)
        {
            _reelEngineSynchronizer.DeSynchronizeEngine(descriptor.Engine);
            if (descriptor.IsSlotStopped)
            {
                // The free-spin condition is evaluated on the current and previous responses.
                // While it holds, the strips reset to free-spin defaults, and otherwise to
                // base-game defaults.
                if (_conditionProvider.GetCondition<IResponseCondition<SpinResponse>>("IsFreeSpinFeature").IsSatisfied(_responseProvider.Current, _responseProvider.Previous))
                    SetFreeSpinDefaulFakeReels();
                else
                    SetBaseGameDefaulFakeReels();
            }
        }

        public void DeSynchronizeEngines()
        {
            _reelEngines.Value.ForEach(x=>_reelEngineSynchronizer.DeSynchronizeEngine(x));
        }

        public Task WaitSpinningReelsAsync()
        {
            // Completes after SmartFakeReelsSpinTime, measured with the frame pulse, and is tied
            // to the current stage's cancellation token.
            return GameTimer.Wait(_regularConfig.SmartFakeReelsSpinTime, _framePulse, _stageHolder.CurrentStage.StageCancellationToken);
        }

        public void SetBaseGameDefaulFakeReels() => SetDefaultFakeReels(x => x.StaticConfig.SpinedReels);
        public void SetFreeSpinDefaulFakeReels() => SetDefaultFakeReels(x => x.FreeSpinConfig.SpinedReels);
        public void SetBaseGameSmartFakeReels() => SetSmartFakeReels(x => x.StaticConfig.SpinedReels);
        public void SetFreeSpinSmartFakeReels() => SetSmartFakeReels(x => x.FreeSpinConfig.SpinedReels);

        private void SetDefaultFakeReels(Func<IGameConfig, int[][]> reelsGetter)
        {
            // Loops over the enumerator list and indexes the config list with the same i, which
            // relies on both lists being built from the same index order.
            for (int i = 0; i < _slotIconEnumerators.Value.Count; i++)
            {
                var config = _slotGameConfigs.Value[i];
                var reels = _configReelsPreparer.PrepareReels(reelsGetter(config), null);
                RemoveIcon(reels, _regularConfig.MysterySymbolIconId);
                _slotIconEnumerators.Value[i].SetSpinedReels(reels);
            }
        }

        private void SetSmartFakeReels(Func<IGameConfig, int[][]> reelsGetter)
        {
            // The current response must carry a mapping whose From equals
            // MysterySymbolFromServerId, otherwise First throws. Only the first match's To is
            // used.
            int toIconId = _responseProvider.Current.GetMappingFeature().First(x => x.From == _regularConfig.MysterySymbolFromServerId).To;
            
            for (int i = 0; i < _slotIconEnumerators.Value.Count; i++)
            {
                var config = _slotGameConfigs.Value[i];
                var reels = _configReelsPreparer.PrepareReels(reelsGetter(config), null);
                // Replacing keeps every reel's length: with mystery id 12 mapped to 4, [3,12,12]
                // becomes [3,4,4].
                ReplaceIcon(reels, _regularConfig.MysterySymbolIconId, toIconId);
                _slotIconEnumerators.Value[i].SetSpinedReels(reels);
            }
            // After their strips change, all diagonal engines get new random enumeration starts.
            _reelEngines.Value.ForEach(x => _reelEngineSynchronizer.DeSynchronizeEngine(x));
        }

        private void RemoveIcon(List<List<int>> reels, int iconId)
        {
            // Removes the icon from every reel and then drops reels left empty, so the reel count
            // can shrink: with mystery id M, [5,M,7] becomes [5,7] and [M,M] disappears.
            reels.ForEach(x => x.RemoveAll(y => y == iconId));
            reels.RemoveAll(x => x.Count == 0);
        }

        private void ReplaceIcon(List<List<int>> reels, int fromId, int toId)
        {
            for (int i = 0; i < reels.Count; i++)
            {
                for (int j = 0; j < reels[i].Count; j++)
                {
                    if (reels[i][j] == fromId)
                        reels[i][j] = toId;
                }
            }
        }

        public void Dispose()
        {
            _engineInteractor.EngineStopped -= OnEngineStopped;
        }
    }
}
