/*
 * Refreshes the fake reels through the controller each time the state machine moves from idle to
 * making a spin request. The handler is attached in Subscribe and detached in Unsubscribe, so
 * refreshes only happen while the component is subscribed.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.FakeReels;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components;
using Monosyne.Events;
using Monosyne.Utils;
using XLog;
namespace TelmeRia.Slot.Slot.Slot283.FakeReels
{
	public class Slot283FakeReelsComponent : SlotComponent
	{
		private readonly IGameStateMachine<SpinResponse> _stateMachine;

		private readonly IFakeReelsController _fakeReelsController;

		public Slot283FakeReelsComponent(IGameStateMachine<SpinResponse> stateMachine, IFakeReelsController fakeReelsController)
		{
			_stateMachine = stateMachine;
			_fakeReelsController = fakeReelsController;
		}

		public override void Subscribe()
		{
			base.Subscribe();
			_stateMachine.GetIdleToMakeRequest().Triggered += OnTriggered;
		}

		public override void Unsubscribe()
		{
			// Detaching mirrors Subscribe in reverse order, so no refresh can fire after base
			// teardown.
			_stateMachine.GetIdleToMakeRequest().Triggered -= OnTriggered;
			base.Unsubscribe();
		}

		private void OnTriggered(Event obj)
		{
			_fakeReelsController.UpdateFakeReels();
		}
	}
}
