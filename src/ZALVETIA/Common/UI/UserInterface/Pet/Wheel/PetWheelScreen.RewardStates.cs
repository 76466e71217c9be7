/*
 * Each public method forwards one fixed event name to the StateMachine of a single named widget on
 * this wheel popup, so callers can change that widget's state without touching the widget
 * directly. The methods keep no state and return nothing, and the widget's own state machine
 * decides what the event does. Several widgets reuse the same event names, but each call reaches
 * only the widget it names.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.UserInterface.Wheel;
using PopupV3Layout = ZALVETIA.Common.UI.UserInterface.Popups.PopupV3Layout<Monosyne.Unit>;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UI.UserInterface.Pet.Wheel {
	public partial class PetWheelScreen : PopupV3Layout, IWheelScreen {
	/// <summary>
	/// The state machine receives the event string, not the method name, so changing the spelling
	/// here changes which event is sent.
	/// </summary>
	public void Rewardtxt_ExpressLobbyBonus() {
		_rewardtxt.StateMachine.SendEvent("express_lobby_bonus");
	}
	public void Rewardtxt_DoubleXp() {
		_rewardtxt.StateMachine.SendEvent("double_xp");
	}
	public void Rewardtxt_TripleXp() {
		_rewardtxt.StateMachine.SendEvent("triple_xp");
	}
	public void Rewardtxt_QuadXp() {
		_rewardtxt.StateMachine.SendEvent("quad_xp");
	}
	public void Rewardtxt_Promocode() {
		_rewardtxt.StateMachine.SendEvent("promocode");
	}
	public void Rewardtxt_FreeSpins() {
		_rewardtxt.StateMachine.SendEvent("free_spins");
	}
	public void Rewardtxt_WashMe() {
		_rewardtxt.StateMachine.SendEvent("wash_me");
	}
	/// <summary>
	/// The hours, hour and minuts events repeat for the cashback, boost mode, lobby bonus, friends
	/// gifts and XP texts, so each text switches on its own.
	/// </summary>
	public void CashbackTxt_Hours() {
		_cashback_txt.StateMachine.SendEvent("hours");
	}
	public void CashbackTxt_Hour() {
		_cashback_txt.StateMachine.SendEvent("hour");
	}
	public void CashbackTxt_Minuts() {
		_cashback_txt.StateMachine.SendEvent("minuts");
	}
	public void BoostModeTxt_Hours() {
		_boost_mode_txt.StateMachine.SendEvent("hours");
	}
	public void BoostModeTxt_Hour() {
		_boost_mode_txt.StateMachine.SendEvent("hour");
	}
	public void BoostModeTxt_Minuts() {
		_boost_mode_txt.StateMachine.SendEvent("minuts");
	}
	public void LobbyBonusTxt_Hours() {
		_lobby_bonus_txt.StateMachine.SendEvent("hours");
	}
	public void LobbyBonusTxt_Hour() {
		_lobby_bonus_txt.StateMachine.SendEvent("hour");
	}
	public void LobbyBonusTxt_Minuts() {
		_lobby_bonus_txt.StateMachine.SendEvent("minuts");
	}
	public void FriendsGiftsTxt_Hours() {
		_friends_gifts_txt.StateMachine.SendEvent("hours");
	}
	public void FriendsGiftsTxt_Hour() {
		_friends_gifts_txt.StateMachine.SendEvent("hour");
	}
	public void FriendsGiftsTxt_Minuts() {
		_friends_gifts_txt.StateMachine.SendEvent("minuts");
	}
	public void XpTxt_Hours() {
		_xp_txt.StateMachine.SendEvent("hours");
	}
	public void XpTxt_Hour() {
		_xp_txt.StateMachine.SendEvent("hour");
	}
	public void XpTxt_Minuts() {
		_xp_txt.StateMachine.SendEvent("minuts");
	}
	/// <summary>
	/// These three events choose among the default, inbox and activate states of the one tooltip
	/// widget.
	/// </summary>
	public void RewardTooltip_Default() {
		_reward_tooltip.StateMachine.SendEvent("default");
	}
	public void RewardTooltip_Inbox() {
		_reward_tooltip.StateMachine.SendEvent("inbox");
	}
	public void RewardTooltip_Activate() {
		_reward_tooltip.StateMachine.SendEvent("activate");
	}
	/// <summary>
	/// The button field is cast to ControlNode to reach its StateMachine, and the restart button
	/// below does the same.
	/// </summary>
	public void GreatBtn_Up() {
		((ControlNode)_greatBtn).StateMachine.SendEvent("up");
	}
	public void RestartButton_Up() {
		((ControlNode)_restartButton).StateMachine.SendEvent("up");
	}
	public void Ribbon_Default() {
		_ribbon.StateMachine.SendEvent("default");
	}
	public void Ribbon_Show() {
		_ribbon.StateMachine.SendEvent("show");
	}
	public void Ribbon_Upgrade() {
		_ribbon.StateMachine.SendEvent("upgrade");
	}
	/// <summary>
	/// The ribbon background and the next ribbon background take the same jackpot and jackpots
	/// events but are separate widgets, so each must be set by its own call.
	/// </summary>
	public void RibbonBg_Jackpot() {
		_ribbon_bg.StateMachine.SendEvent("jackpot");
	}
	public void RibbonBg_Jackpots() {
		_ribbon_bg.StateMachine.SendEvent("jackpots");
	}
	public void NextRibbonBg_Jackpot() {
		_next_ribbon_bg.StateMachine.SendEvent("jackpot");
	}
	public void NextRibbonBg_Jackpots() {
		_next_ribbon_bg.StateMachine.SendEvent("jackpots");
	}
	public void SweetPass_Default() {
		_sweetPass.StateMachine.SendEvent("default");
	}
	public void SweetPass_Show() {
		_sweetPass.StateMachine.SendEvent("show");
	}
	/// <summary>
	/// The jackpot total amount takes five events: off, jackpotIn, jackpotIddle, jackpotChange and
	/// jackpotOut.
	/// </summary>
	public void JackpotTotalAmount_Off() {
		_jackpotTotalAmount.StateMachine.SendEvent("off");
	}
	public void JackpotTotalAmount_JackpotIn() {
		_jackpotTotalAmount.StateMachine.SendEvent("jackpotIn");
	}
	public void JackpotTotalAmount_JackpotIddle() {
		_jackpotTotalAmount.StateMachine.SendEvent("jackpotIddle");
	}
	public void JackpotTotalAmount_JackpotChange() {
		_jackpotTotalAmount.StateMachine.SendEvent("jackpotChange");
	}
	public void JackpotTotalAmount_JackpotOut() {
		_jackpotTotalAmount.StateMachine.SendEvent("jackpotOut");
	}
	/// <summary>
	/// The wedgesUpgradingSound widget gets its stop and play events through the same SendEvent
	/// call as the visual widgets.
	/// </summary>
	public void WedgesUpgradingSound_WedgesUpgradingStop() {
		_wedgesUpgradingSound.StateMachine.SendEvent("wedgesUpgradingStop");
	}
	public void WedgesUpgradingSound_WedgesUpgradingSoundPlay() {
		_wedgesUpgradingSound.StateMachine.SendEvent("wedgesUpgradingSoundPlay");
	}
}
}
