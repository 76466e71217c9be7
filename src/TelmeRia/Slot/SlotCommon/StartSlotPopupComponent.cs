/*
 * Shows the start-slot popup when the state machine moves from init to idle, unless the initial
 * spin is a bonus or scatter. Entering InitGame makes that decision once and then unsubscribes
 * itself. The idle trigger then sends PopupIsOpened and hands an awaiter to the StartSlotPopup
 * message. After waiting on it, it runs the AfterShowPopup hook and sends PopupIsClosed.
 */
namespace TelmeRia.Slot.SlotCommon
{
	using System.Threading.Tasks;
	using TelmeRia.Core;
	using TelmeRia.Core.BaseGame.GameStateMachine;
	using TelmeRia.Core.BaseGame.GameStateMachine.States;
	using TelmeRia.Core.ReelNetAPI;
	using TelmeRia.Shared.Slot.Events;
	using TelmeRia.Slot.EnvironmentComponents;
	using Monosyne.Events;
	using Slots.Common;

	internal class StartSlotPopupComponent : EnvironmentComponent
	{
		private readonly string _animName;

		private Awaiter _awaiter;
		
		private bool _isEnable;

		public StartSlotPopupComponent(string animName = "anim")
		{
			_animName = animName;
		}

		public override void Subscribe()
		{
			base.Subscribe();
			GameStateMachine.InitToIdle.Triggered += ToIdleOnTriggered;
			GameStateMachine.InitGame.ParamedEntering += InitGameOnParamedEntering;
		}

		public override void Unsubscribe()
		{
			if (GameStateMachine != null)
			{
				GameStateMachine.InitToIdle.Triggered -= ToIdleOnTriggered;
			}

			base.Unsubscribe();
		}

		private void InitGameOnParamedEntering(SpinResponse current, SpinResponse previous)
		{
			// One-shot: only the first InitGame entry decides whether the popup shows.
			GameStateMachine.InitGame.ParamedEntering -= InitGameOnParamedEntering;
			_isEnable = IsEnable(current);
		}

		protected virtual bool IsEnable(SpinResponse current)
		{
			// Subclasses can change which initial spins suppress the popup.
			return !current.IsBonus && !current.IsScatter;
		}
		
		private async void ToIdleOnTriggered(Event @event)
		{
			if (_isEnable)
			{
				MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsOpened>();
				await ShowPopup(true, _animName);
				AfterShowPopup();
				MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
			}
		}

		protected virtual Task ShowPopup(bool isPossibleClose, string animName)
		{
			// Each show uses a new awaiter, whose task completes when the popup's receiver
			// releases it.
			_awaiter = new Awaiter();
			_awaiter.AddRef();

			MachineEnvironment.EventAggregator.SendMessage(new SlotEvents.StartSlotPopup(_awaiter, animName, isPossibleClose));
			return _awaiter.Task;
		}

		/// <summary>
		/// Hook for subclasses, called after the popup finishes and before PopupIsClosed is sent.
		/// </summary>
		protected virtual void AfterShowPopup()
		{
		}
	}
}
