using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Footer;

namespace TelmeRia.Slot.SlotCommon
{
	/// <summary>
	/// The spin logic of a slot on the game state machine that spins again by itself while auto spins run:
	/// each time the machine comes back to Idle with auto spins on, AutoSpin spins (charged as any regular
	/// spin); subclasses may hold the spin back or delay it.
	/// </summary>
	internal class AutoSpinAnimationComponent : SpinGameLogicComponentListener
	{
		public AutoSpinAnimationComponent(FooterComponent footerComponent) : base(footerComponent)
		{
		}

		public override void Subscribe()
		{
			base.Subscribe();
			_gameStateMachine.Idle.ParamedEntered += OnIdleEntered;
		}

		public override void Unsubscribe()
		{
			if (_gameStateMachine != null)
			{
				_gameStateMachine.Idle.ParamedEntered -= OnIdleEntered;
			}

			base.Unsubscribe();
		}

		private void OnIdleEntered(SpinResponse current, SpinResponse previous)
		{
			if (MachineEnvironment.SlotState.IsAutospins)
			{
				AutoSpin(current, previous);
			}
		}

		protected virtual void AutoSpin(SpinResponse current, SpinResponse previous)
		{
			DoSpin();
		}
	}
}
