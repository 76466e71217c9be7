/*
 * Shows or hides the chests node depending on whether the 3x5 progression free-spins condition
 * holds, and finishes synchronously.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot286.Progressive
{
	public class Slot286ProgressiveSwitcherWorker : IWorker
	{
		private readonly Lazy<AbstractNode> _chestsHolder;
		private readonly IConditionProvider _conditionProvider;

		public Slot286ProgressiveSwitcherWorker(
			ISlotSceneProvider slotSceneProvider,
			IConditionProvider conditionProvider)
		{
			_conditionProvider = conditionProvider;
			// The lazy lookup defers the search for "chests" until the first DoWorkAsync, so the
			// scene is not searched at construction, and later runs reuse the found node.
			_chestsHolder = new Lazy<AbstractNode>(() => slotSceneProvider.SlotScene.FindById<AbstractNode>("chests"));
		}

		public Task DoWorkAsync(CancellationToken token)
		{

			// The condition is fetched and tested on each run, so the chests' state follows the
			// current mode.
			if (_conditionProvider.GetCondition<ICondition>("IsFreeSpins3x5Progression").IsSatisfied())
			{
				_chestsHolder.Value.PostStateMachineEvent("hide");
			}
			else
			{
				_chestsHolder.Value.PostStateMachineEvent("default");
			}

			return Task.CompletedTask;
		}
	}
}
