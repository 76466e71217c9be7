/*
 * Worker that plays the wilds-added animation only when the IsWildsAdded condition holds. It posts
 * the anim event to a scene node that is looked up by id on first use.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;
using TelmeRia.Slot.Scene;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot277.FreeSpins.Workers
{
    public class Slot277SuperWildsAddedAnimationWorker : IWorker
    {
        private const string WildsAnimationNodeId = "wilds_added_states";
        private readonly Lazy<AbstractNode> _wildsAnimationNode;
        private readonly ICondition _wildsCounterChangedCondition;

        public Slot277SuperWildsAddedAnimationWorker(ISlotSceneProvider slotSceneProvider,
            IConditionProvider conditionProvider)
        {
            // The lookup waits until first use, so the scene is only needed once the animation
            // first runs; after that the found node is reused.
            _wildsAnimationNode = new Lazy<AbstractNode>(() =>
                slotSceneProvider.SlotScene.FindById<AbstractNode>(WildsAnimationNodeId));

            _wildsCounterChangedCondition = conditionProvider.GetCondition<ICondition>("IsWildsAdded");
        }

        public Task DoWorkAsync(CancellationToken token)
        {
            // When the condition is false the worker completes at once and never touches the scene
            // node.
            if (_wildsCounterChangedCondition.IsSatisfied())
                return _wildsAnimationNode.Value.PostStateMachineEventAsync("anim", token).WithCancellation(token);
            
            return Task.CompletedTask;
        }
    }
}
