/*
 * Plays the "show" state of the hunter-lose or monster-lose overlay node on the frame pulse. Each
 * node is looked up in the slot scene on first use, and later calls reuse it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Slot.Scene;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Providers
{
    internal class Slot272LoseAnimationProvider
    {
        private readonly IFramePulse _framePulse;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly Lazy<AbstractNode> _hunterLoseAnimation;
        private readonly Lazy<AbstractNode> _monsterLoseAnimation;

        public Slot272LoseAnimationProvider(IFramePulse framePulse, ISlotSceneProvider slotSceneProvider)
        {
            _framePulse = framePulse;
            _slotSceneProvider = slotSceneProvider;
            // The lookup runs on first use, so the slot scene must be loaded by the first call.
            _hunterLoseAnimation = new Lazy<AbstractNode>(() => _slotSceneProvider.SlotScene.FindById<AbstractNode>("slayerLose"));
            _monsterLoseAnimation = new Lazy<AbstractNode>(() => _slotSceneProvider.SlotScene.FindById<AbstractNode>("monsterLose"));
        }

        /// <summary>
        /// The returned task ends when the animation ends or the token cancels it.
        /// </summary>
        private Task StartAnimationAsync(AbstractNode scene, string state, CancellationToken token)
        {
            var action = scene.GetAnimation(state);

            return _framePulse.StartActionAsync(action, token);
        }

        public Task HunterLoseAsync(CancellationToken token)
        {
            return StartAnimationAsync(_hunterLoseAnimation.Value, "show", token);
        }

        public Task MonsterLoseAsync(CancellationToken token)
        {
            return StartAnimationAsync(_monsterLoseAnimation.Value, "show", token);
        }
    }
}
