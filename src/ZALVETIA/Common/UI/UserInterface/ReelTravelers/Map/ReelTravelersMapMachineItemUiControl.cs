/*
 * Drives one machine marker on the reel travelers map through the state machine of its item node.
 * SetMachineStateAsync turns a milestone's current and next status strings into a show event.
 * SetCompletedStateAsync and SetActiveStateAsync post transition events, and each of the three
 * returns the task of the posted event. Clicks on the spin button and on the machine icon both
 * raise OnSpinBtnClicked, and SetIcon places a caller's node in the icon holder. OnInitialize uses
 * the buttons that InitializeComponents looks up, so those lookups have to be done first.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.ReelTravelers.Map
{

	[NotUniquePerMoment(7), SceneResource("ReelTravelers/Map/itemMachine.object")]
	public class ReelTravelersMapMachineItemUiControl : UiControl
	{
		protected ControlNode _item;
		protected ControlNode _boosterFx;
		protected ContainerNode _iconHolder;
		protected WidgetNode _iconTouch;
		protected ButtonNode _spinBtn;
		protected ButtonNode _machineIconBtn;
		protected SpriteNode _defaultIcon;

		public event System.Action OnSpinBtnClicked;

		public ReelTravelersMapMachineItemUiControl(AbstractNode rootNode)
			: base(rootNode)
		{
		}

		protected override void OnInitialize()
		{
			// Both buttons forward to the same event, so subscribers cannot tell which one was
			// pressed. The lambdas read the event when the click happens, so handlers added after
			// initialization still fire.
			_spinBtn.Clicked += () => OnSpinBtnClicked?.Invoke();
			_machineIconBtn.Clicked += () => OnSpinBtnClicked?.Invoke();
		}

		public void SetIcon(AbstractNode node)
		{
			_iconHolder.AddChild(node);
		}

		public Task SetMachineStateAsync(string currentStatus, string nextMilestoneStatus)
		{
			// This pair is checked before the switch. Without it, a completed milestone whose next
			// milestone is previewed would fall into the show_completed case.
			if (currentStatus == "MILESTONE_COMPLETED" && nextMilestoneStatus == "MILESTONE_PREVIEW")
			{
				return _item.PostStateMachineEventAsync("show_active");
			}

			// For example, currentStatus MILESTONE_REWARDED posts show_active, and
			// MILESTONE_PREVIEW posts show_locked whatever the next status is.
			switch (currentStatus)
			{
				case "MILESTONE_PREVIEW":
					return _item.PostStateMachineEventAsync("show_locked");

				case "MILESTONE_ACTIVE":
				case "MILESTONE_REWARDED":
					return _item.PostStateMachineEventAsync("show_active");

				case "MILESTONE_COMPLETED":
					return _item.PostStateMachineEventAsync("show_completed");
			}

			// An unknown status, including null, matches no case, so nothing is posted and an
			// already completed task is returned.
			return Task.CompletedTask;
		}

		public Task SetCompletedStateAsync(CancellationToken token)
		{
			return _item.PostStateMachineEventAsync("active_to_completed", token);
		}

		public Task SetActiveStateAsync(CancellationToken token)
		{
			// Posts show_unlock rather than show_active, so the caller gets the unlock transition.
			// The token is forwarded with the post.
			return _item.PostStateMachineEventAsync("show_unlock", token);
		}

		/// <summary>
		/// Event names for the item, button and booster effect state machines. The methods below
		/// repeat the literals instead of using these constants, so renaming an event means
		/// changing both places.
		/// </summary>
		public static class States
		{
			public const string Default = "default";
			public const string ShowActive = "show_active";
			public const string Active = "active";
			public const string ShowLocked = "show_locked";
			public const string Locked = "locked";
			public const string ShowUnlock = "show_unlock";
			public const string ShowCompleted = "show_completed";
			public const string Completed = "completed";
			public const string ClickLocked = "click_locked";
			public const string ClickCompleted = "click_completed";
			public const string ActiveToCompleted = "active_to_completed";
			public const string Hide = "hide";
			public const string Up = "up";
			public const string On = "on";
			public const string Off = "off";
		}

		/// <summary>
		/// These helpers send events through StateMachine.SendEvent and return nothing, unlike the
		/// task-returning post methods above.
		/// </summary>
		public void Item_Default() { _item.StateMachine.SendEvent("default"); }

		public void Item_ShowActive() { _item.StateMachine.SendEvent("show_active"); }
		 
		public void Item_Active() { _item.StateMachine.SendEvent("active"); }

		public void Item_ShowLocked() { _item.StateMachine.SendEvent("show_locked"); }

		public void Item_Locked() { _item.StateMachine.SendEvent("locked"); }
		 
		public void Item_ShowUnlock() { _item.StateMachine.SendEvent("show_unlock"); }
		 
		public void Item_ShowCompleted() { _item.StateMachine.SendEvent("show_completed"); }
		 
		public void Item_Completed() { _item.StateMachine.SendEvent("completed"); }

		public void Item_ClickLocked() { _item.StateMachine.SendEvent("click_locked"); }

		public void Item_ClickCompleted() { _item.StateMachine.SendEvent("click_completed"); }
		 
		public void Item_ActiveToCompleted() { _item.StateMachine.SendEvent("active_to_completed"); }

		public void Item_Hide() { _item.StateMachine.SendEvent("hide"); }

		public void SpinBtn_Up() { _spinBtn.StateMachine.SendEvent("up"); }

		public void MachineIconBtn_Up() { _machineIconBtn.StateMachine.SendEvent("up"); }
	 
		public void BoosterFx_Default() { _boosterFx.StateMachine.SendEvent("default"); }
	 
		public void BoosterFx_On() { _boosterFx.StateMachine.SendEvent("on"); }
	 
		public void BoosterFx_Off() { _boosterFx.StateMachine.SendEvent("off"); }

		/// <summary>
		/// _item is resolved first because the icon holder and both buttons are searched beneath
		/// it, and _defaultIcon is searched beneath the icon holder. The base call runs after all
		/// lookups.
		/// </summary>
		protected override void InitializeComponents()
		{
			_item = _sceneObject.FindById<ControlNode>("item");
			_boosterFx = _sceneObject.FindById<ControlNode>("boosterFx");
			_iconHolder = _item.FindById<ContainerNode>("iconHolder");
			_iconTouch = _item.FindById<WidgetNode>("iconTouch");
			_spinBtn = _item.FindById<ButtonNode>("spinBtn");
			_machineIconBtn = _item.FindById<ButtonNode>("machineIconBtn");
			_defaultIcon = _iconHolder.FindById<SpriteNode>("defaultIcon");

			base.InitializeComponents();
		}
	}
}
