/*
 * Wild Howl respin counter panel; passes its name convention and update delay unchanged to the
 * base.
 */
using TelmeRia.Slot.Slot.Slot137.Respins;
namespace TelmeRia.Slot.Slot.Slot280.Slots.WildHowl.ReSpins.Panels
{
	internal class Slot280WHRespinCounterPanelComponent : Slot137RespinCounterPanelComponent
	{
		public Slot280WHRespinCounterPanelComponent(ISlot137RespinCounterNameConvention nameConvention, int updateDelay) : base(nameConvention, updateDelay)
		{
		}
	}
}
