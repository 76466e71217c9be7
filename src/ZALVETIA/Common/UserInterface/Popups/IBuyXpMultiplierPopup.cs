/*
 * Declares a buy XP multiplier popup with a bool result and a purchase click event. Its cost is
 * set up through PostInitialize, and it has a slot for benefit icons.
 */
using System;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Lobby.Model.Payments;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UserInterface.Popups
{
	public interface IBuyXpMultiplierPopup : IPopupV3<bool>
	{
		event Action BuyXpMultiplierClicked;

		void PostInitialize(XpMultiplierCurrencyInfo costInfo);
		void AddBenefitIcons(ControlNode benefitIcons);
	}
}
