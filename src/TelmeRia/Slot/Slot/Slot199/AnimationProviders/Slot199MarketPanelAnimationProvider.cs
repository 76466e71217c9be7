/*
 * Builds an update action that runs the provider's action for a state in parallel with an optional
 * setter. Either one falls back to an empty action, so the parallel action always gets two
 * non-null parts.
 */
using System;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot199.AnimationProviders
{
	internal class Slot199MarketPanelAnimationProvider : IMarketPanelAnimationProvider
	{
		public AbstractIntervalAction GetUpdateAction(IActionStateProvider stateProvider, string updateState, Action setAction = null)
		{
			var actionByState = stateProvider.GetActionByState(updateState) ?? new EmptyIntervalAction();

			var action = setAction != null
				? new FuncIntervalAction(setAction)
				: (AbstractIntervalAction)new EmptyIntervalAction();
			return new ParallelInterval(actionByState, action);
		}
	}
}
