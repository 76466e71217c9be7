/*
 * Declares a coupon collection popup with a bool result that carries a coin amount.
 */
using Monosyne;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UserInterface.Popups
{
	public interface ICouponCollectionPopup : IPopupV3<bool>
	{
		long CoinsAmount { get; set; }
	}
}
