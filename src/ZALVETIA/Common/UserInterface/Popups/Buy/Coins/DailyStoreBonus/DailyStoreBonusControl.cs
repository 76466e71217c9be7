/*
 * Shows a daily store bonus amount in a shortened coin format and reports clicks on its button
 * through CollectDailyBonusClicked. The methods fit this order: ShowDailyStoreBonus, then a click
 * that raises the event, then CollectDailyStoreBonusPressed to block further clicks, then
 * DailyStoreBonusCollected to hide the container. The remaining methods each send one States event
 * to a node's state machine.
 */
using System;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.Utils;

namespace ZALVETIA.Common.UserInterface.Popups.Buy.Coins.DailyStoreBonus
{
	[SceneResource("Popups/PaymentPage/storeBonus.object", SceneAspect.Sd)]
	public class DailyStoreBonusControl : UiControl,IDailyStoreBonusControl, IDisposable
	{
		protected ControlNode _storeBonusConteiner;
		protected BitmapTextNode _dailyStoreBonusText;
		protected ButtonNode _storeBonusBtn;

		/// <summary>
		/// Raised on every click of the bonus button. The control does not disable the button on
		/// its own, so a listener that wants only one collect calls CollectDailyStoreBonusPressed.
		/// </summary>
		public event Action CollectDailyBonusClicked;

		public static class States
		{
			public const string Default = @"default";
			public const string Show = @"show";
			public const string Hide = @"hide";
			public const string NoSoundHover = @"noSoundHover";
			public const string YesSoundHover = @"yesSoundHover";
			public const string Up = @"up";
			
		}

		public DailyStoreBonusControl(AbstractNode rootNode) : base(rootNode)
		{
			
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			_storeBonusBtn.Clicked += () =>
			{
				 CollectDailyBonusClicked?.Invoke();
			};
		}
		
		public void ShowDailyStoreBonus(long amount)
		{
			// The amount goes through ToShortenedString before " COINS" is appended, and the
			// container is shown only after the text is set.
			_dailyStoreBonusText.TextRenderer.Text = amount.ToShortenedString() + " COINS"; 
			StoreBonusConteiner_Show();
		}
		
		public void CollectDailyStoreBonusPressed()
		{
			// Nothing in this class sets Disabled back to false, so the button stays inactive
			// after this call unless other code enables it again.
			_storeBonusBtn.Disabled = true;
		}
		
		public void DailyStoreBonusCollected()
		{
			StoreBonusConteiner_Hide();
		}
		
		public void StoreBonusConteiner_Default()
		{
			_storeBonusConteiner.StateMachine.SendEvent(States.Default);
		}

		public void StoreBonusConteiner_Show()
		{
			_storeBonusConteiner.StateMachine.SendEvent(States.Show);
		}

		public void StoreBonusConteiner_Hide()
		{
			_storeBonusConteiner.StateMachine.SendEvent(States.Hide);
		}

		public void StoreBonusBtn_NoSoundHover()
		{
			_storeBonusBtn.StateMachine.SendEvent(States.NoSoundHover);
		}

		public void StoreBonusBtn_YesSoundHover()
		{
			_storeBonusBtn.StateMachine.SendEvent(States.YesSoundHover);
		}

		public void StoreBonusBtn_Up()
		{
			_storeBonusBtn.StateMachine.SendEvent(States.Up);
		}
		
		protected override void InitializeComponents()
		{
			_storeBonusConteiner = _sceneObject.FindById<ControlNode>(@"storeBonusConteiner");
			_dailyStoreBonusText = _storeBonusConteiner.FindById<BitmapTextNode>(@"dailyStoreBonusText");
			_storeBonusBtn = _storeBonusConteiner.FindById<ButtonNode>(@"storeBonusBtn");
			
			base.InitializeComponents();
		}
	}
}
