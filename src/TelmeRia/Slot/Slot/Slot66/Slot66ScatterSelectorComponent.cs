/*
 * Reuses the scatter selector from game 54, but builds this game's popup type and sends the result
 * display to that popup's all-buttons method.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.Scatter.Selector;
using TelmeRia.Slot.Slot.Slot54;

namespace TelmeRia.Slot.Slot.Slot66
{
	class Slot66ScatterSelectorComponent : Slot54ScatterSelectorComponent
	{
		protected override ScatterSelectorPopup CreatePopup()
		{
			return this.MachineEnvironment.SlotUiControlFactory.
				CreateAndInitialize<Slot66ScatterSelectorPopup>();
		}

		/// <summary>
		/// The cast assumes the popup was made by CreatePopup above.
		/// </summary>
		protected override void ShowResult(ScatterResponse responseScatter, int id)
		{
			(this.Popup as Slot66ScatterSelectorPopup).ShowResultForAllButtons(responseScatter, id);
		}
	}
}
