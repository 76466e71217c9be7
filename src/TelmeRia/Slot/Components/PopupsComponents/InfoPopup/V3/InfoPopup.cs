/*
 * Info popup layout bound to its scene resource that returns Unit as its result; it adds nothing
 * beyond the base constructor.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Components.PopupsComponents.InfoPopup.V3
{
	[SlotResource("slot/popups/info/scene.object")]
	public class InfoPopup : PopupV3Layout<Unit>
	{
		#region ctor

		public InfoPopup(ContainerNode node) : base(node)
		{
			
		}

		#endregion
	}
}
