using System;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace TelmeRia.Slot.Slot.Slot199
{
	/// <summary>
	/// A market card on sale: its price text and buy button (which reports the card id), and the buy and
	/// feature-accumulate animations of its root.
	/// </summary>
	internal class CardViewModel
	{
		private readonly int _id;

		public event Action<int> BuyButtonClicked;

		public ControlNode RootObject { get; }

		public CardViewModel(ControlNode rootObject, int id)
		{
			RootObject = rootObject;
			_id = id;
			RootObject.FindById<ButtonNode>("btn_buy").Clicked += () => BuyButtonClicked?.Invoke(_id);
		}

		public void SetPrice(int price)
		{
			RootObject.FindById<AbstractNode>("price").ChangeText(price);
		}

		public AbstractIntervalAction GetButtonBuyAction()
		{
			return RootObject.PostStateMachineEventAndWait("buy") ?? new EmptyIntervalAction();
		}

		public AbstractIntervalAction GetFeatureAccumulateAction()
		{
			return RootObject.PostStateMachineEventAndWait("accumulate") ?? new EmptyIntervalAction();
		}
	}
}
