/*
 * Base class for controls that report when a tooltip shows or hides. A subclass passes a tooltip
 * node and a state id, and entering or leaving that state sets _isTooltipVisible and raises
 * TooltipVisibilityChanged with the new value.
 */
using System;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Cashback
{
	public class CashbackTooltipControlBase : UiControl
	{
		protected bool _isTooltipVisible;

		public event Action<bool> TooltipVisibilityChanged;

		public CashbackTooltipControlBase(AbstractNode rootNode) : base(rootNode)
		{
		}

		/// <summary>
		/// A null tooltip is ignored. Each call adds new handlers, so hooking the same state twice
		/// sends each change twice.
		/// </summary>
		protected void SubscribeTooltipAnimations(ControlNode tooltip, string state)
		{
			if (tooltip == null)
			{
				return;
			}

			AbstractState enteringState = tooltip.StateMachine.FindStateById(state);

			// Visibility is reported as soon as the state starts entering. Hiding is reported only
			// after the state has fully exited.
			enteringState.Entering += () =>
			{
				_isTooltipVisible = true;
				RaiseTooltipVisibilityChanged();
			};

			enteringState.Exited += () =>
			{
				_isTooltipVisible = false;
				RaiseTooltipVisibilityChanged();
			};
		}

		private void RaiseTooltipVisibilityChanged()
		{
			TooltipVisibilityChanged?.Invoke(_isTooltipVisible);
		}
	}
}
