/*
 * Names the Wild Howl respin counter panel respin_panel_1, overriding the base convention.
 */
using TelmeRia.Slot.Slot.Slot137;
namespace TelmeRia.Slot.Slot.Slot280.Slots.WildHowl.ReSpins.Panels
{
	public class Slot280WHRespinCounterNameConvention : Slot137RespinCounterNameConvention
	{
		public override string PanelName => "respin_panel_1";
	}
}
