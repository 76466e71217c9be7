/*
 * Declares the coin store popup, a popup with a bool result. It exposes holder nodes named for the
 * store's sections, total reward and buy click events, and calls to load its background and to
 * switch the total reward section on or off.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Animation;
using Slots.Common.Images;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UserInterface.Popups
{
	public interface IBuyCoinsPopup : IPopupV3<bool>
	{
		event Action TotalRewardClicked;
		event Action BuyButtonClicked;

		ControlNode BoostHolder { get; }
		ControlNode BoostTooltipHolder { get; }
		ControlNode PromocodeHolder { get; }
		ControlNode StoreDailyBonusHolder { get; }
		ControlNode StampCardHolder { get; }
		ControlNode AreYouSureHolder { get; }
		ControlNode TotalRewardTooltipHolder { get; }
		ControlNode GiftsTooltipHolder { get; }
		List<ControlNode> LinesList { get; }
		ContainerNode EnergyBoostHolder { get; }
		/// <summary>
		/// RewardPercent is write-only and, like the arguments of SetTotalRewardEnabled, takes a
		/// string rather than a number.
		/// </summary>
		string RewardPercent { set; }
		string Level { get; set; }

		Task<bool> LoadBackgroundAsync(LoadImageHelper loadImageHelper, string backgroundUrl);
		void SetTotalRewardEnabled(string toStateString, string stateToString, string userLevel, string rewardPercent);
		void SetTotalRewardDisabled();
		void DisableCloseButton();
	}
}
