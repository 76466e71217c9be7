/*
 * Supplies fixed holder names for the fly end holder and the additional regular icons holder.
 */
namespace TelmeRia.Slot.Slot.Slot213.Models
{
	public class Slot213HolderNameConvention : IHolderNameConvention
	{
		public string EndFlyHolderName => "fly_end_holder";
		public string WrapHolderName => "icons_additional_regular_holder";
	}
}
