/*
 * Popup scene that shows a jackpot win state. It ignores touches and closes itself after 3000 ms,
 * and the controller must call Init with a state event name before it is shown.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;
using System;

namespace TelmeRia.Slot.Slot.Slot286.Popups.Jackpot
{
	[SlotResource("slot/popups/jackpot/scene.object")]
	public class Slot286JackpotPopup : AutoClosePopupV3Layout<Unit>
	{
		protected override bool IsCloseByTouch => false;

		protected override TimeSpan AutoCloseTime { get; } = TimeSpan.FromMilliseconds(3000);

		public Slot286JackpotPopup(ContainerNode node) : base(node)
		{
		}

		public void Init(string state)
		{
			_sceneObject.PostStateMachineEvent(state);
		}
	}
}
