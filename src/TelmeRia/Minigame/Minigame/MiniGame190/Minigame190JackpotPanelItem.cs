/*
 * Tracks how many items of one jackpot panel are filled and drives the panel's scene nodes. Fill
 * steps post numbered state events, and win updates play an animation while changing the displayed
 * amount partway through.
 */
using System;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Minigame.Minigame.MiniGame190
{
	public class Minigame190JackpotPanelItem
	{
		private readonly int _itemsToWin;

		private readonly int _dualAnimOverlayDuration;

		public int FilledItems { get; private set; }

		public ControlNode PanelObject { get; set; }

		public BitmapTextNode PanelTextObject { get; set; }

		public ControlNode PanelAnimObject { get; set; }

		public int JackpotId { get; }

		public long WinAmount { get; private set; }

		public bool IsWin => FilledItems >= _itemsToWin;

		public Minigame190JackpotPanelItem(int jackpotId, int itemsToWin, int filledItems = 0, int dualAnimOverlayDuration = 1000)
		{
			JackpotId = jackpotId;
			_itemsToWin = itemsToWin;
			FilledItems = filledItems;
			_dualAnimOverlayDuration = dualAnimOverlayDuration;
		}

		public void Increment()
		{
			// Filling stops at the target, so IsWin stays true once reached and later increment
			// actions repeat the last event number.
			if (FilledItems < _itemsToWin)
			{
				FilledItems++;
			}
		}

		public AbstractIntervalAction GetIncrementAction()
		{
			Increment();
			if (PanelObject != null)
			{
				// Posted after the increment, so going from 2 to 3 filled posts "item_3".
				return PanelObject.PostStateMachineEventAndWait($"item_{FilledItems}", 0f);
			}
			return new EmptyIntervalAction(0f);
		}

		public void SetWinAmount(long winAmount)
		{
			WinAmount = winAmount;
			if (PanelTextObject != null)
			{
				PanelTextObject.TextRenderer.Text = WinAmount.ToCommaSeparatedString();
			}
		}

		public AbstractIntervalAction GetUpdateAction(long winAmount)
		{
			AbstractIntervalAction abstractIntervalAction = PanelAnimObject.PostStateMachineEventAndWait("anim", 0f);
			// The text changes at the animation's length minus the overlay, clamped at 0. A 1800
			// ms animation with the default 1000 ms overlay changes the text at 800 ms.
			float textChangeDelay = Math.Max(abstractIntervalAction.DurationInMilliseconds - _dualAnimOverlayDuration, 0f);
			return new ParallelInterval(abstractIntervalAction, new SequenceInterval(new EmptyIntervalAction(textChangeDelay), new FuncIntervalAction(delegate
			{
				SetWinAmount(winAmount);
			}, true)));
		}
	}
}
