/*
 * Animates a number as a rolling digit counter. Initialize, which the factory calls, builds a line
 * of 50 digit cells from a hidden sample text and ties both action runners to the frame pulse. It
 * hides the plain digit text and pauses the runners while the game scene is inactive. SetValue
 * records the target, ReDrawValue jumps to it in one shift, and AnimateValue steps to it one unit
 * at a time from the previous value.
 */
using System;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Ext.Actions;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.ShiftedCounter;
using ShiftedCounter = Slots.Common.ShiftedCounter;
using Slots.Common.Utils;
using Rectangle = Monosyne.Rectangle;

namespace TelmeRia.Slot.Slot.Slot200.Quests {
	internal class ValueAnimator : IValueAnimator {
		private const int CountingDelta = 100;
		private const int ShiftDuration = 250;
		private const int DigitsBufferSize = 50;

		private readonly ValueAnimator.ValueItem _value;
		private readonly AbstractNode _gameScene;
		
		private ActionActivator _actionActivator;
		private ActionLauncher _actionLauncher;
		
		public ValueAnimator(AbstractNode gameScene) {
			_gameScene = gameScene;
			_value = new ValueAnimator.ValueItem();
		}
		
		
		public void Initialize(AbstractNode valueHolder, IFramePulse framePulse) {
			_actionActivator = new ActionActivator(framePulse);
			// Gives the activator a zero-length placeholder action before the first animation is
			// set.
			_actionActivator.Action = new EmptyIntervalAction(0.0f);
			_actionLauncher = new ActionLauncher(framePulse);
			var cellPropsProvider = new ShiftedCounter.CellPropsProvider();
			_value.Text = valueHolder.FindById<BitmapTextNode>("digital_txt");
			BitmapTextNode sample = valueHolder.FindById<BitmapTextNode>("symbol_txt");
			ContainerNode holder = valueHolder.FindById<ContainerNode>("symbol_holder");
			_value.CountingLine = this.GetCountingLine(cellPropsProvider, sample, holder);
			sample.Visible = false;
			_value.Text.Visible = false;
			_gameScene.ActiveChanged += this.OnActiveChanged;
		}

		public void FreeResources() {
			this._actionActivator?.Stop();
			_gameScene.ActiveChanged -= this.OnActiveChanged;
		}
		
		public void SetValue(double value) {
			// Ends any running animation before the target changes.
			_actionActivator.End();
			_value.CurValue = value;
			// Caps the counted distance at 100: with PrevValue 10 and a new value 350, PrevValue
			// becomes 250, so AnimateValue makes at most 101 shifts.
			if (_value.CurValue - _value.PrevValue > 100.0)
				_value.PrevValue = _value.CurValue - 100.0;
		}
		
		public void ReDrawValue() {
			this.StartValueAnimations(true);
		}
		
		public void AnimateValue() {
			this.StartValueAnimations(false);
		}

		public void StartValueAnimations(bool doNotCount) {
			var intervalActions = new System.Collections.Generic.List<AbstractIntervalAction>();
			ValueAnimator.ValueItem item = _value;
			double animationValue = item.PrevValue;
			double curValue = item.CurValue;
			if (doNotCount) {
				item.PrevValue = item.CurValue;
				AbstractIntervalAction shiftAction = item.CountingLine.GetShiftAction(curValue);
				intervalActions.Add(shiftAction);
			} else {
				// One shift per whole unit plus one for the starting value: from 250 to 253.5
				// gives (int)3.5 + 1 = 4 shifts.
				int repeatCount = (int) (curValue - animationValue) + 1;
				// The lambda reads the captured animationValue, which Done advances by one after
				// each repeat, so the shifts show 250, 251, 252 and 253 in turn.
				var repeatingAction = new MultipleFactoredLazyAction(() => item.CountingLine.GetShiftAction(animationValue));
				repeatingAction.Done += () => {
					ValueAnimator.ValueItem valueItem = item;
					double previousValue = animationValue;
					animationValue = previousValue + 1.0;
					// PrevValue trails one step behind, holding the value last shown, so a later
					// SetValue measures its cap from there.
					valueItem.PrevValue = previousValue;
				};
				var repeatInterval = new RepeatInterval(repeatingAction, repeatCount);
				intervalActions.Add(repeatInterval);
			}
			// Ends the current action before replacing it, so an earlier animation does not keep
			// running alongside the new one.
			_actionActivator.End();
			_actionActivator.Action = new ParallelInterval(intervalActions);
			_actionActivator.Start();
		}
		
		private ShiftedCounter.LineCells GetCountingLine(ShiftedCounter.CellPropsProvider cellPropsProvider, BitmapTextNode sample, ContainerNode holder) {
			var digits = new System.Collections.Generic.List<BitmapTextNode>();
			// Creates 50 blank cells with the sample's font and size and adds them to the holder;
			// LineCells takes them as its digit pool.
			for (int index = 0; index < DigitsBufferSize; ++index) {
				var text = new BitmapTextNode(sample.Game, sample.ContentManager);
				text.FontName = sample.FontName;
				text.BoundingRect = new Rectangle(text.BoundingRect.X, text.BoundingRect.Y, sample.BoundingRect.Size().Width, sample.BoundingRect.Size().Height);
				holder.AddChild(text);
				digits.Add(text);
			}
			return new ShiftedCounter.LineCells(holder.BoundingRect.Size(), sample.BoundingRect.Size(), ShiftDuration, digits, cellPropsProvider);
		}

		private void OnActiveChanged(GameComponent pulser) {
			// Pauses both runners while the scene is inactive and resumes them when it becomes
			// active again.
			_actionActivator.Pause = !pulser.Active;
			_actionLauncher.Pause = !pulser.Active;
		}

		internal protected class ValueItem {
			public BitmapTextNode Text;
			public ShiftedCounter.LineCells CountingLine;
			public double PrizePool;
			public double PrevValue;
			public double CurValue;
		}
	}
}
