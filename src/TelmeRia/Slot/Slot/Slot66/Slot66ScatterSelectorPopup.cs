/*
 * Popup type for this game's scatter selector; it only passes the scene node to the base popup.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.Scatter.Selector;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot66
{
	public class Slot66ScatterSelectorPopup : ScatterSelectorPopup
	{
		public Slot66ScatterSelectorPopup(ContainerNode node) : base(node)
		{

		}
	}
}
