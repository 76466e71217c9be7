/*
 * Dims and undims the free-spins reels by playing animation states on the dimmed_reels node inside
 * slot_0. The lookups are lazy, and resolving the dimming node forces the slot_0 lookup first.
 * Each call runs the named animation on the frame pulse under the caller's token.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot272.Battle.Providers
{
    internal class Slot272SlotAnimationProvider
    {
        private readonly IFramePulse _framePulse;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly System.Lazy<AbstractNode> _fsSlot;
        private readonly System.Lazy<AbstractNode> _slotDimming;

        public Slot272SlotAnimationProvider(IFramePulse framePulse, ISlotSceneProvider slotSceneProvider)
        {
            _framePulse = framePulse;
            _slotSceneProvider = slotSceneProvider;
            _fsSlot = new System.Lazy<AbstractNode>(() => _slotSceneProvider.SlotScene.FindById<AbstractNode>("slot_0"));
            // Searches only under slot_0, so a dimmed_reels node elsewhere in the scene is never
            // used.
            _slotDimming = new System.Lazy<AbstractNode>(() => _fsSlot.Value.FindById<AbstractNode>("dimmed_reels"));
        }

        private Task StartAnimationAsync(AbstractNode scene, string state, System.Threading.CancellationToken token)
        {
            var animation = scene.GetAnimation(state);
            return _framePulse.StartActionAsync(animation, token);
        }

        public Task DimAsync(CancellationToken token)
        {
            return StartAnimationAsync(_slotDimming.Value, "dimmed", token);
        }

        public Task UndimAsync(CancellationToken token)
        {
            // Undimming plays the node's "hide" state on the same node that DimAsync animates.
            return StartAnimationAsync(_slotDimming.Value, "hide", token);
        }
    }
}
