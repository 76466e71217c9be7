/*
 * Runs one battle turn for the hunter or the monster side. A turn glows that side's counter, then
 * spins every engine in the side's configured group with loop sound. Every engine in the group
 * stops on the same generated column. A win animation then plays on the group's first engine, and
 * the glow is cleared last. The stop column is a random window of the first fake reel with the win
 * icons written into its centre. The counter animator finds the icons to animate with the same
 * centring formula.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.Sounds;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Spin;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot272.Battle.Sound;
using TelmeRia.Slot.Slot.Slot272.Config.Battle;
using TelmeRia.Slot.Slot.Slot272.ReelsEngine;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Ext.Utils;

namespace TelmeRia.Slot.Slot.Slot272.Battle.SpinProcessor
{
    internal class Slot272BattleSpinProcessor
    {
        private readonly ISlot272BattleConfig _battleConfig;
        private readonly Slot272BattleCounterAnimator _battleCounterAnimator;
        private readonly Slot272ReelEngineSynchronizer _reelEngineSynchronizer;
        private readonly Slot272BattleSoundProvider _soundProvider;
        
        private readonly IMultiReelEngine _reelEngines;
        private readonly IMultiGameConfig _gameConfig;
        private readonly IConfigReelsPreparer _configReelsPreparer;
        private readonly IMultiEngineIconEnumerators _iconEnumerators;
        private readonly IReelSoundModel _reelSoundModel;
        private readonly IFramePulse _framePulse;

        public Slot272BattleSpinProcessor
        (
            ISlot272BattleConfig battleConfig,
            Slot272BattleCounterAnimator battleCounterAnimator,
            Slot272ReelEngineSynchronizer reelEngineSynchronizer,
            Slot272BattleSoundProvider soundProvider,
            IMultiReelEngine reelEngines,
            IMultiGameConfig gameConfig,
            IConfigReelsPreparer configReelsPreparer,
            IMultiEngineIconEnumerators iconEnumerators,
			IReelSoundModel reelSoundModel,
            IFramePulse framePulse
        )
        {
            _battleConfig = battleConfig;
            _battleCounterAnimator = battleCounterAnimator;
            _reelEngineSynchronizer = reelEngineSynchronizer;
            _soundProvider = soundProvider;
            
            _reelEngines = reelEngines;
            _gameConfig = gameConfig;
            _configReelsPreparer = configReelsPreparer;
            _iconEnumerators = iconEnumerators;
            _reelSoundModel = reelSoundModel;
            _framePulse = framePulse;
        }

        public Task DimCountersAsync(CancellationToken token) => _battleCounterAnimator.DimCountersAsync(token);

        public Task UndimCountersAsync(CancellationToken token) => _battleCounterAnimator.UndimCountersAsync(token);

        /// <summary>
        /// Each step awaits the one before it, so the glow ends before the spin starts and the win
        /// animation ends before the glow is removed.
        /// </summary>
        public async Task HunterSpinAsync(IList<IList<int>> fakeReels, IList<int> winReel, CancellationToken token)
        {
            await _battleCounterAnimator.GlowHunterCounterAsync(token);

            _soundProvider.StartHunterReelSpinSound();
            // The loop sound is stopped only after every engine in the group has finished its stop
            // action.
            await SpinEnginesAsync(_battleConfig.HunterEngineIndexes, _battleConfig.HunterEngineLineCount, fakeReels, winReel, token);
            _soundProvider.StopHunterReelSpinSound();
            _soundProvider.PlayHunterReelStopSound();

            // Only the first hunter engine plays the win animation, even when the group holds
            // several engines.
            await PlayWinAnimationAsync(_battleConfig.HunterEngineIndexes.First(), _battleConfig.HunterEngineLineCount, winReel, token);
            await _battleCounterAnimator.UnglowHunterCounterAsync(token);
        }

        public async Task MonsterSpinAsync(IList<IList<int>> fakeReels, IList<int> winReel, CancellationToken token)
        {
            await _battleCounterAnimator.GlowMonsterCounterAsync(token);

            _soundProvider.StartMonsterReelSpinSound();
            await SpinEnginesAsync(_battleConfig.MonsterEngineIndexes, _battleConfig.MonsterEngineLineCount, fakeReels, winReel, token);
            _soundProvider.StopMonsterReelSpinSound();
            _soundProvider.PlayMonsterReelStopSound();

            await PlayWinAnimationAsync(_battleConfig.MonsterEngineIndexes.First(), _battleConfig.MonsterEngineLineCount, winReel, token);
            await _battleCounterAnimator.UnglowMonsterCounterAsync(token);
        }

        private Task SpinEnginesAsync(IList<int> engineIndexes, int reelSize, IList<IList<int>> fakeReels, IList<int> winIcons, CancellationToken token)
        {
            // Built once and shared, so every engine in the group lands on the identical column.
            var winReel = GetWinReel(reelSize, winIcons, fakeReels);
            return Task.WhenAll
            (
                engineIndexes
                    .Select(x => SpinEngineAsync(x, fakeReels, winReel, token))
            );
        }

        private Task SpinEngineAsync(int engineIndex, IList<IList<int>> fakeReels, List<List<int>> winReel, CancellationToken token)
        {
            var engine = _reelEngines.ReelEngines[engineIndex];
            var iconEnumerator = _iconEnumerators.IconEnumerators[engineIndex];
            var spinConfig = _gameConfig.GameConfigs[engineIndex].RegularSpinConfig;
            var config = _gameConfig.GameConfigs[engineIndex].AnticipationConfig;
            // Each fake reel is copied to an array before the preparer turns it into the strips
            // the icon enumerator spins through.
            var readOnlyFakeReels = fakeReels.Select(x => x.ToArray()).ToArray();
            var preparedReel = _configReelsPreparer.PrepareReels(readOnlyFakeReels, null);
            iconEnumerator.SetSpinedReels(preparedReel);
            // Synchronizes the engine before the spin action is built and started.
            _reelEngineSynchronizer.SynchronizeEngine(engine);
            var spinAction = new SpinAction(engine, spinConfig);
            var stop = new SlotStopAction(engine, winReel, spinConfig, config, _reelSoundModel, null);
            // Runs in order: spin, keep spinning for ContinueDuration, then stop on winReel. The
            // returned task completes when the stop action ends.
            var actionQueue = new SeriesAction
            (
                spinAction,
                new DelayAction(spinConfig.ContinueDuration),
                stop
            );
            return _framePulse.StartActionAsync(actionQueue, token);
        }
        
        /// <summary>
        /// Looks up the engine by its index and hands the win animation to the counter animator
        /// with the same reelSize and win icons.
        /// </summary>
        public Task PlayWinAnimationAsync(int engineIndex, int reelSize, IList<int> winIcons, CancellationToken token)
        {
            var engine = _reelEngines.ReelEngines[engineIndex];
            return _battleCounterAnimator.PlayWinAnimationAsync(engine, reelSize, winIcons, token);
        }

        /// <summary>
        /// Gives the same result as the animator's formula. Keep the two identical, or the animated
        /// positions will not match the positions holding the win icons.
        /// </summary>
        private int GetWinReelStartPosition(int reelSize, IList<int> winIcons)
        {
            var reelWinSize = winIcons.Count;
            return (reelSize - reelWinSize) / 2;
        }

        private List<List<int>> GetWinReel(int reelSize, IList<int> winIcons, IList<IList<int>> fakeReels)
        {
            // size is how far a reelSize window can start into the first fake reel; for example, a
            // 20-icon reel and reelSize 5 give 15.
            var size = fakeReels.First().Count - reelSize;
            var start = RandomUtils.Next(0,size);

            // Only the first fake reel supplies the filler icons, whichever engine is spinning.
            var result = fakeReels.First().Skip(start).Take(reelSize).ToList();
            var winStart = GetWinReelStartPosition(reelSize, winIcons);
            // With reelSize 5 and win icons [7,7,7], winStart is 1 and positions 1 to 3 become 7.
            // If there are more win icons than reelSize, winStart is negative and the indexing
            // fails.
            for (var i = 0; i < winIcons.Count; i++)
            {
                result[i + winStart] = winIcons[i];
            }
            // Wrapped as a one-reel list, the shape the stop action takes as its target reels.
            return new List<List<int>> {result};
        }
    }
}
