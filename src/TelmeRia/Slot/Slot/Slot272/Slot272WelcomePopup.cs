/*
 * Start-slot welcome popup that adds nothing to the base popup built from the given node.
 */
using ZALVETIA.Common.UI.UserInterface.Popups.StartSlot.V3;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot272
{
	public class Slot272WelcomePopup : StartSlotPopup
	{
		public Slot272WelcomePopup(ContainerNode node)
			: base(node)
		{
		}
	}
}
