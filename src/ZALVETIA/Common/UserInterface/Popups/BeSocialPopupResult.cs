/*
 * Lists the outcomes of the BeSocial popup: cancel, connect to Facebook, or ask why.
 */
using Monosyne;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UserInterface.Popups
{
	public enum BeSocialPopupResult
	{
		Cancel,
		ConnectToFacebook,
		Why,
	}
}
