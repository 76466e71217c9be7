/*
 * Worker that posts "show" or "hide" to the letters holder's state machine depending on the
 * "IsFreeSpins3x5Progression" condition, and returns an already completed task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot286.JackpotProgression
{
    /// <summary>
    /// Switch jackpot progression visibility on FreeSpins entry
    /// </summary>
    public class Slot286JackpotProgressionSwitcherWorker : IWorker
    {
        private readonly IConditionProvider _conditionProvider;
        /// <summary>
        /// The holder is found by its configured id on first use and then cached.
        /// </summary>
        private readonly Lazy<AbstractNode> _itemsHolder;
        
        public Slot286JackpotProgressionSwitcherWorker(
            ISlotSceneProvider slotSceneProvider, 
            IConditionProvider conditionProvider,
            Slot286JackpotProgressionConfig progressionConfig)
        {
            _conditionProvider = conditionProvider;
            _itemsHolder = new Lazy<AbstractNode>(() => slotSceneProvider.SlotScene.FindById<AbstractNode>(progressionConfig.JackpotProgressionItemsHolder));
        }
        
        public Task DoWorkAsync(CancellationToken token)
        {
            // The condition is fetched and checked on each run; the same condition picks the start
            // popup variant.
            if (_conditionProvider.GetCondition<ICondition>("IsFreeSpins3x5Progression").IsSatisfied())
            {
                _itemsHolder.Value.PostStateMachineEvent("show");
            }
            else
            {
                _itemsHolder.Value.PostStateMachineEvent("hide");
            }
            
            return Task.CompletedTask;
        }
    }
}
