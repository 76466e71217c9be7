/*
 * Drives the battle counters' dim, undim, glow and unglow animations and the win animation on the
 * reels. The six counter nodes are resolved lazily: each holder is found by its configured id in
 * the slot scene on first use, and its "dimmedCounter" and "counterGlow" children are then found
 * inside that holder. No scene lookup happens at construction. Node animations run through the
 * frame pulse and finish or cancel with the given token.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot272.Config.Battle;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot272.Battle.SpinProcessor
{
    class Slot272BattleCounterAnimator
    {
        private readonly ISlot272BattleConfig _battleConfig;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly IFramePulse _framePulse;

        /// <summary>
        /// Each child lazy reads its holder's Value, so the first dim or glow call also resolves
        /// the holder.
        /// </summary>
        private readonly Lazy<AbstractNode> _hunterCounter;
        private readonly Lazy<AbstractNode> _hunterCounterDim;
        private readonly Lazy<AbstractNode> _hunterCounterGlow;
        private readonly Lazy<AbstractNode> _monsterCounter;
        private readonly Lazy<AbstractNode> _monsterCounterDim;
        private readonly Lazy<AbstractNode> _monsterCounterGlow;

        public Slot272BattleCounterAnimator(
            ISlot272BattleConfig battleConfig,
            ISlotSceneProvider slotSceneProvider,
            IFramePulse framePulse)
        {
            _battleConfig = battleConfig;
            _slotSceneProvider = slotSceneProvider;
            _framePulse = framePulse;
            _hunterCounter = new Lazy<AbstractNode>(() => _slotSceneProvider.SlotScene.FindById<AbstractNode>(_battleConfig.HunterCounterHolderName));
            _hunterCounterDim = new Lazy<AbstractNode>(() => _hunterCounter.Value.FindById<AbstractNode>("dimmedCounter"));
            _hunterCounterGlow = new Lazy<AbstractNode>(() => _hunterCounter.Value.FindById<AbstractNode>("counterGlow"));

            _monsterCounter = new Lazy<AbstractNode>(() => _slotSceneProvider.SlotScene.FindById<AbstractNode>(_battleConfig.MonsterCounterHolderName));
            _monsterCounterDim = new Lazy<AbstractNode>(() => _monsterCounter.Value.FindById<AbstractNode>("dimmedCounter"));
            _monsterCounterGlow = new Lazy<AbstractNode>(() => _monsterCounter.Value.FindById<AbstractNode>("counterGlow"));
        }

        /// <summary>
        /// Shows both dim overlays at once; the task completes only when both animations have
        /// finished.
        /// </summary>
        public Task DimCountersAsync(CancellationToken token) => Task.WhenAll
        (
            StartAnimationAsync(_hunterCounterDim.Value, "show", token),
            StartAnimationAsync(_monsterCounterDim.Value, "show", token)
        );

        public Task UndimCountersAsync(CancellationToken token) => Task.WhenAll
        (
            StartAnimationAsync(_hunterCounterDim.Value, "hide", token),
            StartAnimationAsync(_monsterCounterDim.Value, "hide", token)
        );

        /// <summary>
        /// The glow plays its "anim" state and is cleared later with "hide" by
        /// UnglowHunterCounterAsync.
        /// </summary>
        public Task GlowHunterCounterAsync(CancellationToken token) => StartAnimationAsync(_hunterCounterGlow.Value, "anim", token);

        public Task UnglowHunterCounterAsync(CancellationToken token) => StartAnimationAsync(_hunterCounterGlow.Value, "hide", token);

        public Task GlowMonsterCounterAsync(CancellationToken token) => StartAnimationAsync(_monsterCounterGlow.Value, "anim", token);
        
        public Task UnglowMonsterCounterAsync(CancellationToken token) => StartAnimationAsync(_monsterCounterGlow.Value, "hide", token);

        /// <summary>
        /// Animates one icon per win icon on reel 0, at consecutive positions centred in the reel;
        /// for example, reelSize 5 with 3 win icons animates positions 1, 2 and 3.
        /// </summary>
        public Task PlayWinAnimationAsync(ReelEngine engine, int reelSize, System.Collections.Generic.IList<int> winIcons, CancellationToken token)
        {
            var start = GetWinReelStartPosition(reelSize, winIcons);

            return Task.WhenAll
            (
                winIcons.Select((v, i) => StartAnimationOnIconAsync(engine, start + i, token))
            );
        }

        private Task StartAnimationOnIconAsync(ReelEngine engine, int line, CancellationToken token)
        {
            // Takes the entity at position line on reel 0 as it sits after the force stop.
            var entity = engine.GetForceStopedEntity(0, line);
            return engine.StartAnimationAsync(entity, string.Empty, token);
        }

        /// <summary>
        /// Integer division rounds an odd gap down, so reelSize 4 with 1 icon gives 1. The spin
        /// processor uses the same formula to decide where the win icons are written.
        /// </summary>
        private int GetWinReelStartPosition(int reelSize, System.Collections.Generic.IList<int> winIcons) 
            => (reelSize - winIcons.Count) / 2;

        /// <summary>
        /// Looks up the node's animation for the named state and runs it on the frame pulse, so it
        /// advances with frames and stops on cancellation.
        /// </summary>
        private Task StartAnimationAsync(AbstractNode scene, string state, CancellationToken token)
        {
            var anim = global::ReelsEngine.V2ToV3Migration.GameComponentExtensions.GetAnimation(scene, state);
            return _framePulse.StartActionAsync(anim, token);
        }
    }
}
