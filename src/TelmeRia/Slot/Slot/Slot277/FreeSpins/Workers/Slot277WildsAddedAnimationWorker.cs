/*
 * Worker that plays the wilds-added animation on every run, with no condition check, by posting
 * anim to a scene node found by id.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Scene;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins.Workers
{
    public class Slot277WildsAddedAnimationWorker : IWorker
    {
        private const string WildsAnimationNodeId = "wilds_added_states";
        private readonly Lazy<AbstractNode> _wildsAnimationNode;

        public Slot277WildsAddedAnimationWorker(ISlotSceneProvider slotSceneProvider)
        {
            // The node is looked up on the first run and reused after that.
            _wildsAnimationNode = new Lazy<AbstractNode>(() => slotSceneProvider.SlotScene.FindById<AbstractNode>(WildsAnimationNodeId));
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            return _wildsAnimationNode.Value.PostStateMachineEventAsync("anim", token);
        }
    }
}
