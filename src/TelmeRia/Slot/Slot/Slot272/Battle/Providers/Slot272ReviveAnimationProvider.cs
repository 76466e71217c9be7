/*
 * Plays the revive tooltip and the revive animation, both found in the slot scene by id. Each node
 * is looked up lazily on first use. Every play fetches a named animation from the node and runs it
 * on the frame pulse under the given token.
 */
using System.Threading.Tasks;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Providers
{
    internal class Slot272ReviveAnimationProvider
    {
        private readonly IFramePulse _framePulse;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly System.Lazy<AbstractNode> _reviveTooltip;
        private readonly System.Lazy<AbstractNode> _reviveAnimation;

        public Slot272ReviveAnimationProvider(IFramePulse framePulse, ISlotSceneProvider slotSceneProvider)
        {
            _framePulse = framePulse;
            _slotSceneProvider = slotSceneProvider;
            _reviveTooltip = new System.Lazy<AbstractNode>(() => _slotSceneProvider.SlotScene.FindById<AbstractNode>("reviveInscription"));
            _reviveAnimation = new System.Lazy<AbstractNode>(() => _slotSceneProvider.SlotScene.FindById<AbstractNode>("slayerRevive"));
        }

        /// <summary>
        /// Both public play methods go through here, so they differ only in node and state name:
        /// "anim" for the tooltip, "show" for the revive.
        /// </summary>
        private Task StartAnimationAsync(AbstractNode scene, string state, System.Threading.CancellationToken token)
        {
            var animation = scene.GetAnimation(state);
            return _framePulse.StartActionAsync(animation, token);
        }

        public Task ShowReviveTooltipAsync(System.Threading.CancellationToken token)
        {
            return StartAnimationAsync(_reviveTooltip.Value, "anim", token);
        }

        public Task ShowReviveAnimationAsync(System.Threading.CancellationToken token)
        {
            return StartAnimationAsync(_reviveAnimation.Value, "show", token);
        }

        public int GetReviveAnimationLength()
        {
            // Reads the same "show" animation that ShowReviveAnimationAsync plays, without
            // starting it. The int cast truncates, so 1499.9 ms becomes 1499.
            return (int)_reviveAnimation.Value.GetAnimation("show").DurationInMilliseconds;
        }
    }
}
