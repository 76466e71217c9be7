/*
 * Animates a collect: it shows the amount on a text line, moves a node in a straight line from a
 * start point to an end point over a fixed time, and then runs the caller's callback.
 * UpdateItemBalance starts the flight. FinishFlyAnimation ends it either when the activator
 * reports Ended or when Dispose is called, so the callback also runs if the animator is disposed
 * mid-flight.
 */
using System;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Ext;
using Monosyne.Renderers;
using Monosyne.Scene.V3;
using Slots.Common.Utils.AnimatePropertyActions;

namespace TelmeRia.Slot.Slot.Slot185.FarmMarket
{
	public class CollectStoreItemBalanceUpdateAnimator : IDisposable
	{
		private readonly IFramePulse _framePulse;
		private readonly ControlNode _flyingItem;
		private readonly ITextRenderer _collectAmountTextLine;
		private readonly int _flightTimeMs;
		private Action _onEndAction;
		private ActionActivator _activator;

		public CollectStoreItemBalanceUpdateAnimator(IFramePulse framePulse, ControlNode flyingItem,ITextRenderer collectAmountTextLine, int flightTimeMs)
		{
			_framePulse = framePulse;
			_flyingItem = flyingItem;
			_collectAmountTextLine = collectAmountTextLine;
			_flightTimeMs = flightTimeMs;
		}

		public void UpdateItemBalance(int collectAmount, string flyItemStartStateName, Vector2D startFlyPosition, Vector2D endFlyPosition, Action onEndAction)
		{
			_onEndAction = onEndAction;

			// Both points go through the inverse of the parent's transform, so they end up in the
			// space that the node's own Position uses.
			startFlyPosition = _flyingItem.Parent.TransformModel.InvertTransformVector(startFlyPosition);
			endFlyPosition = _flyingItem.Parent.TransformModel.InvertTransformVector(endFlyPosition);

			_collectAmountTextLine.Text = collectAmount.ToString();
			_flyingItem.TransformModel.Position = startFlyPosition;
			_activator = new ActionActivator(_framePulse, new MoveToPositionActionV3(_flyingItem, endFlyPosition, _flightTimeMs)
				.WithInterpolateFunction(Vector2D.LinearInterpolation));
			_activator.Ended += FinishFlyAnimation;
			_activator.Start();

			_flyingItem.PostStateMachineEvent(flyItemStartStateName);
		}

		public void Dispose()
		{
			FinishFlyAnimation();
		}

		private void FinishFlyAnimation()
		{
			// The handler is detached before End and both fields are cleared, so each flight is
			// ended and calls back at most once.
			if (_activator != null)
			{
				_activator.Ended -= FinishFlyAnimation;
				_activator.End();
				_activator = null;
			}

			if (_onEndAction != null)
			{
				_onEndAction();
				_onEndAction = null;
			}
		}
	}
}
