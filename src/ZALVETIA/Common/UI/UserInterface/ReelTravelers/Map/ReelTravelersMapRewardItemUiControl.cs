/*
 * Shows one reward marker on the map together with a panel of reward items. SetRewardStateAsync
 * and SetCompletedStateAsync post show and arrow events to the item's state machine. Pressing the
 * reward button detaches that handler, starts a one-shot timer and listens for any touch down,
 * then raises RewardClicked. Whichever comes first, the timer or a touch, runs HideTooltip.
 * HideTooltip clears both listeners, reattaches the button handler and sends hide to the reward
 * items node. Dispose also clears the timer and touch listeners.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Input;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.ReelTravelers.Map
{

	[NotUniquePerMoment(6), SceneResource("ReelTravelers/Map/itemReward.object")]
	public class ReelTravelersMapRewardItemUiControl : UiControl
	{
		public LinearLayoutGroupNode PrizeLine => _rewardItemsHolder;

		public event System.Action RewardClicked;

		private const int TooltipShowTime = 5000;
		/// <summary>
		/// Created once in the constructor and restarted on each press. Elapsed is therefore
		/// subscribed for each showing and removed again in StopTimer, so handlers do not stack.
		/// </summary>
		private readonly GameTimer _tooltipTimer;

		protected ControlNode _item;
		protected ControlNode _rewardItems;
		protected ButtonNode _rewardtBtn;
		protected LinearLayoutGroupNode _rewardItemsHolder;

		public ReelTravelersMapRewardItemUiControl(AbstractNode rootNode)
			: base(rootNode)
		{
			_tooltipTimer = new GameTimer(TooltipShowTime, GameTimer.TimerMode.Once);
		}

		public Task SetRewardStateAsync(string currentStatus, string nextMilestoneStatus)
		{
			// A previewed next milestone takes priority over the current status: current
			// MILESTONE_COMPLETED with next MILESTONE_PREVIEW posts show instead of arrow_idle.
			if (nextMilestoneStatus == "MILESTONE_PREVIEW")
			{
				return _item.PostStateMachineEventAsync("show");
			}

			switch (currentStatus)
			{
				case "MILESTONE_PREVIEW":
				case "MILESTONE_ACTIVE":
				case "MILESTONE_REWARDED":
					return _item.PostStateMachineEventAsync("show");

				case "MILESTONE_COMPLETED":
					return _item.PostStateMachineEventAsync("arrow_idle");
			}

			// Any other status, including null, posts nothing and returns an already completed
			// task.
			return Task.CompletedTask;
		}

		public Task SetCompletedStateAsync(CancellationToken token)
		{
			return _item.PostStateMachineEventAsync("arrow_appear", token);
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();

			_rewardtBtn.Clicked += ShowRewardTooltip;
		}

		private void ShowRewardTooltip()
		{
			// Detaching the click handler while the tooltip is up means repeated presses cannot
			// subscribe Elapsed or the touch listener more than once.
			_rewardtBtn.Clicked -= ShowRewardTooltip;
			_tooltipTimer.Elapsed += HideTooltip;
			_tooltipTimer.Start();
			// Any touch down on the platform touch panel hides the tooltip, not just touches on
			// the reward items.
			Game.Platform.TouchPanel.Down += OnTouchAnywhere;
			RewardClicked?.Invoke();
		}

		private void HideTooltip()
		{
			StopTimer();
			// StopTimer has already removed both triggers, so the other trigger cannot call this
			// again. Reattaching here lets the next press open the tooltip.
			_rewardtBtn.Clicked += ShowRewardTooltip;
			RewardItems_Hide();
		}

		private void StopTimer()
		{
			_tooltipTimer?.Stop();

			if (_tooltipTimer != null)
				_tooltipTimer.Elapsed -= HideTooltip;
			// Dispose calls this even when no tooltip is open, relying on the fact that removing a
			// C# event handler that was never attached does nothing.
			Game.Platform.TouchPanel.Down -= OnTouchAnywhere;
		}

		private void OnTouchAnywhere(Touch arg1)
		{
			HideTooltip();
		}

		protected override void Dispose(bool disposing)
		{
			// Only the managed disposal path clears the listeners, so the touch panel no longer
			// holds a handler pointing to a disposed control.
			if (disposing)
			{
				StopTimer();
			}

			base.Dispose(disposing);
		}

		public static class States
		{
			public const string Default = "default";
			public const string Show = "show";
			public const string Closed = "closed";
			public const string Opened = "opened";
			public const string ArrowAppear = "arrow_appear";
			public const string ArrowIdle = "arrow_idle";
			public const string Hide = "hide";
			public const string Up = "up";
		}

		public void Item_Default() { _item.StateMachine.SendEvent("default"); }

		public void Item_Show() { _item.StateMachine.SendEvent("show"); }

		public void Item_Closed() { _item.StateMachine.SendEvent("closed"); }

		public void Item_Opened() { _item.StateMachine.SendEvent("opened"); }

		public void Item_ArrowAppear() { _item.StateMachine.SendEvent("arrow_appear"); }
		
		public void Item_ArrowIdle() { _item.StateMachine.SendEvent("arrow_idle"); }
		
		public void Item_Hide() { _item.StateMachine.SendEvent("hide"); }

		public void RewardtBtn_Up() { _rewardtBtn.StateMachine.SendEvent("up"); }

		public void RewardItems_Default() { _rewardItems.StateMachine.SendEvent("default"); }

		public void RewardItems_Show() { _rewardItems.StateMachine.SendEvent("show"); }

		public void RewardItems_Hide() { _rewardItems.StateMachine.SendEvent("hide"); }

		/// <summary>
		/// _rewardtBtn is looked up inside _item and the layout holder inside _rewardItems, so
		/// those parents are resolved first. PrizeLine returns the holder found here.
		/// </summary>
		protected override void InitializeComponents()
		{
			_item = _sceneObject.FindById<ControlNode>("item");
			_rewardItems = _sceneObject.FindById<ControlNode>("rewardItems");
			_rewardtBtn = _item.FindById<ButtonNode>("rewardtBtn");
			_rewardItemsHolder = _rewardItems.FindById<LinearLayoutGroupNode>("rewardItemsHolder");

			base.InitializeComponents();
		}
	}
}
