/*
 * Keeps the base progressive start-bonus behaviour but fixes the bonus id at 15, passing the
 * clear-screen flag through with true as its default.
 */
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot200 {
	internal class StubbedProgressiveStateMachineStartBonusComponent : ProgressiveStateMachineStartBonusComponent {
		public StubbedProgressiveStateMachineStartBonusComponent(bool isClearScreen = true) : base(isClearScreen) {
		}
		
		protected override int GetBonusId() {
			return 15;
		}
	}
}
