/*
 * Gives callers one named method per state-machine event for the wheel's wedge elements, so they
 * never have to type an event string themselves. Each method reads one wedge field, takes that
 * field's StateMachine and sends a single fixed event name to it. The method and field share a
 * name: Wedge1iconswin2_CashbackLoseSpins goes to _wedge1iconswin_2 and sends
 * "cashback_lose_spins", the PascalCase suffix written in snake_case. The methods keep no state of
 * their own and do not depend on each other. Any ordering between calls is left to the caller and
 * to the state machines.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UI.UserInterface.Wheel;
using Monosyne;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UI.UserInterface.Pet.Wheel
{
    public partial class PetWheelScreen : PopupV3Layout<Unit>, IWheelScreen
    {
		#region Wedge2iconswin_1
		/// <summary>
		/// Each wrapper returns void and passes on nothing from SendEvent, so the caller cannot
		/// tell from here whether the machine accepted the event. The field is read on every call,
		/// not cached. A null _wedge2iconswin_1 throws NullReferenceException before any event is
		/// sent.
		/// </summary>
		public void Wedge2iconswin1_LobbyBonus() => _wedge2iconswin_1.StateMachine.SendEvent("lobby_bonus");
		/// <summary>
		/// Event names are plain string literals, so the compiler does not check them against the
		/// states the machine defines. If an event is renamed in the machine, this method still
		/// compiles and still sends the old name.
		/// </summary>
		public void Wedge2iconswin1_DoubleXp() => _wedge2iconswin_1.StateMachine.SendEvent("double_xp");
		public void Wedge2iconswin1_TripleXp() => _wedge2iconswin_1.StateMachine.SendEvent("triple_xp");
		public void Wedge2iconswin1_QuadXp() => _wedge2iconswin_1.StateMachine.SendEvent("quad_xp");
		public void Wedge2iconswin1_Promocode() => _wedge2iconswin_1.StateMachine.SendEvent("promocode");
		public void Wedge2iconswin1_FreeSpins() => _wedge2iconswin_1.StateMachine.SendEvent("free_spins");
		/// <summary>
		/// This slot has seven wrappers, running from lobby_bonus to wash_me, and none of them
		/// sends "default". A caller that wants the slot in another state has no method for it in
		/// this region.
		/// </summary>
		public void Wedge2iconswin1_WashMe() => _wedge2iconswin_1.StateMachine.SendEvent("wash_me");
		#endregion //Wedge2iconswin_1

		#region Wedge2iconswin_1jackpot
		/// <summary>
		/// The jackpot element is a separate field with its own state machine and only two events,
		/// "default" and "win". Calls here never touch the icon slot _wedge2iconswin_1, even though
		/// the names are alike.
		/// </summary>
		public void Wedge2iconswin1jackpot_Default() => _wedge2iconswin_1jackpot.StateMachine.SendEvent("default");
		/// <summary>
		/// Sends "win" only to the jackpot element. Showing a jackpot on both the icon slot and
		/// this element takes two calls, one to each wrapper, in whatever order the caller picks.
		/// </summary>
		public void Wedge2iconswin1jackpot_Win() => _wedge2iconswin_1jackpot.StateMachine.SendEvent("win");
		#endregion //Wedge2iconswin_1jackpot

		#region Wedge2iconswin_2
		/// <summary>
		/// Unlike the first icon slot, this slot starts with a "default" event. The same event name
		/// sent through another wedge's wrapper reaches a different machine, because each wrapper
		/// is tied to exactly one field.
		/// </summary>
		public void Wedge2iconswin2_Default() => _wedge2iconswin_2.StateMachine.SendEvent("default");
		/// <summary>
		/// Every reward wrapper in this region follows the same naming rule. For example,
		/// CashbackXl becomes "cashback_xl", split at each capital letter and joined with
		/// underscores in lower case.
		/// </summary>
		public void Wedge2iconswin2_CashbackXl() => _wedge2iconswin_2.StateMachine.SendEvent("cashback_xl");
		public void Wedge2iconswin2_Chests() => _wedge2iconswin_2.StateMachine.SendEvent("chests");
		public void Wedge2iconswin2_CashbackLeprechaun() => _wedge2iconswin_2.StateMachine.SendEvent("cashback_leprechaun");
		public void Wedge2iconswin2_CashbackMaxWin() => _wedge2iconswin_2.StateMachine.SendEvent("cashback_max_win");
		public void Wedge2iconswin2_BoostMode() => _wedge2iconswin_2.StateMachine.SendEvent("boost_mode");
		public void Wedge2iconswin2_UltraBoost() => _wedge2iconswin_2.StateMachine.SendEvent("ultra_boost");
		/// <summary>
		/// Multi-word events keep every word. CashbackLoseSpins becomes "cashback_lose_spins", not
		/// a shortened form, so a new wrapper has to spell the whole event name exactly as the
		/// machine expects it.
		/// </summary>
		public void Wedge2iconswin2_CashbackLoseSpins() => _wedge2iconswin_2.StateMachine.SendEvent("cashback_lose_spins");
		public void Wedge2iconswin2_ExpressLobbyBonus() => _wedge2iconswin_2.StateMachine.SendEvent("express_lobby_bonus");
		public void Wedge2iconswin2_FriendsGifts() => _wedge2iconswin_2.StateMachine.SendEvent("friends_gifts");
		public void Wedge2iconswin2_TripleCoinsGift() => _wedge2iconswin_2.StateMachine.SendEvent("triple_coins_gift");
		public void Wedge2iconswin2_Treats() => _wedge2iconswin_2.StateMachine.SendEvent("treats");
		public void Wedge2iconswin2_Crowns() => _wedge2iconswin_2.StateMachine.SendEvent("crowns");
		/// <summary>
		/// Sends the "jackpot" event to the icon slot's own machine. This is different from
		/// Wedge2iconswin2jackpot_Win, which sends "win" to the separate _wedge2iconswin_2jackpot
		/// field.
		/// </summary>
		public void Wedge2iconswin2_Jackpot() => _wedge2iconswin_2.StateMachine.SendEvent("jackpot");
		public void Wedge2iconswin2_LobbyBonus() => _wedge2iconswin_2.StateMachine.SendEvent("lobby_bonus");
		public void Wedge2iconswin2_DoubleXp() => _wedge2iconswin_2.StateMachine.SendEvent("double_xp");
		public void Wedge2iconswin2_TripleXp() => _wedge2iconswin_2.StateMachine.SendEvent("triple_xp");
		public void Wedge2iconswin2_QuadXp() => _wedge2iconswin_2.StateMachine.SendEvent("quad_xp");
		public void Wedge2iconswin2_Promocode() => _wedge2iconswin_2.StateMachine.SendEvent("promocode");
		public void Wedge2iconswin2_FreeSpins() => _wedge2iconswin_2.StateMachine.SendEvent("free_spins");
		/// <summary>
		/// Nothing stops a caller from sending the same event twice in a row. What a repeated or
		/// out-of-turn event does depends entirely on the target state machine, not on this
		/// wrapper.
		/// </summary>
		public void Wedge2iconswin2_WashMe() => _wedge2iconswin_2.StateMachine.SendEvent("wash_me");
		#endregion //Wedge2iconswin_2

		#region Wedge2iconswin_2jackpot
		/// <summary>
		/// Mirrors the _1jackpot pair, but it drives the jackpot element that sits beside the
		/// second icon slot.
		/// </summary>
		public void Wedge2iconswin2jackpot_Default() => _wedge2iconswin_2jackpot.StateMachine.SendEvent("default");
		public void Wedge2iconswin2jackpot_Win() => _wedge2iconswin_2jackpot.StateMachine.SendEvent("win");
		#endregion //Wedge2iconswin_2jackpot

		#region Wedge1
		/// <summary>
		/// The base wedge element responds to "static" and "upgrade", not "default". A wrapper
		/// sending "default" to _wedge1 would compile, but would only work if the machine defines
		/// that event.
		/// </summary>
		public void Wedge1_Static() => _wedge1.StateMachine.SendEvent("static");
		/// <summary>
		/// Sends only to _wedge1. The icon slots and jackpot elements of the same wedge keep their
		/// current states unless their own wrappers are called too.
		/// </summary>
		public void Wedge1_Upgrade() => _wedge1.StateMachine.SendEvent("upgrade");
		#endregion //Wedge1

		#region Wedge1iconswin_1
		public void Wedge1iconswin1_Default() => _wedge1iconswin_1.StateMachine.SendEvent("default");
		public void Wedge1iconswin1_CashbackXl() => _wedge1iconswin_1.StateMachine.SendEvent("cashback_xl");
		public void Wedge1iconswin1_Chests() => _wedge1iconswin_1.StateMachine.SendEvent("chests");
		public void Wedge1iconswin1_CashbackLeprechaun() => _wedge1iconswin_1.StateMachine.SendEvent("cashback_leprechaun");
		public void Wedge1iconswin1_CashbackMaxWin() => _wedge1iconswin_1.StateMachine.SendEvent("cashback_max_win");
		public void Wedge1iconswin1_BoostMode() => _wedge1iconswin_1.StateMachine.SendEvent("boost_mode");
		public void Wedge1iconswin1_UltraBoost() => _wedge1iconswin_1.StateMachine.SendEvent("ultra_boost");
		public void Wedge1iconswin1_CashbackLoseSpins() => _wedge1iconswin_1.StateMachine.SendEvent("cashback_lose_spins");
		public void Wedge1iconswin1_ExpressLobbyBonus() => _wedge1iconswin_1.StateMachine.SendEvent("express_lobby_bonus");
		public void Wedge1iconswin1_FriendsGifts() => _wedge1iconswin_1.StateMachine.SendEvent("friends_gifts");
		public void Wedge1iconswin1_TripleCoinsGift() => _wedge1iconswin_1.StateMachine.SendEvent("triple_coins_gift");
		public void Wedge1iconswin1_Treats() => _wedge1iconswin_1.StateMachine.SendEvent("treats");
		public void Wedge1iconswin1_Crowns() => _wedge1iconswin_1.StateMachine.SendEvent("crowns");
		/// <summary>
		/// The "jackpot" here is a reward state of the icon slot, while the _1jackpot region below
		/// drives a separate element. Mixing the two up sends the event to the wrong machine and
		/// raises no error.
		/// </summary>
		public void Wedge1iconswin1_Jackpot() => _wedge1iconswin_1.StateMachine.SendEvent("jackpot");
		public void Wedge1iconswin1_LobbyBonus() => _wedge1iconswin_1.StateMachine.SendEvent("lobby_bonus");
		public void Wedge1iconswin1_DoubleXp() => _wedge1iconswin_1.StateMachine.SendEvent("double_xp");
		public void Wedge1iconswin1_TripleXp() => _wedge1iconswin_1.StateMachine.SendEvent("triple_xp");
		public void Wedge1iconswin1_QuadXp() => _wedge1iconswin_1.StateMachine.SendEvent("quad_xp");
		public void Wedge1iconswin1_Promocode() => _wedge1iconswin_1.StateMachine.SendEvent("promocode");
		public void Wedge1iconswin1_FreeSpins() => _wedge1iconswin_1.StateMachine.SendEvent("free_spins");
		public void Wedge1iconswin1_WashMe() => _wedge1iconswin_1.StateMachine.SendEvent("wash_me");
		#endregion //Wedge1iconswin_1

		#region Wedge1iconswin_1jackpot
		/// <summary>
		/// Same two-event pair as the other jackpot regions. The caller picks which jackpot element
		/// to drive by which wrapper it calls, since no parameter selects the wedge or slot.
		/// </summary>
		public void Wedge1iconswin1jackpot_Default() => _wedge1iconswin_1jackpot.StateMachine.SendEvent("default");
		public void Wedge1iconswin1jackpot_Win() => _wedge1iconswin_1jackpot.StateMachine.SendEvent("win");
		#endregion //Wedge1iconswin_1jackpot

		#region Wedge1iconswin_2
		/// <summary>
		/// The second icon slot of wedge 1 has the same 21 events as the first. Calling both slots
		/// with the same reward sends two separate events to two machines.
		/// </summary>
		public void Wedge1iconswin2_Default() => _wedge1iconswin_2.StateMachine.SendEvent("default");
		public void Wedge1iconswin2_CashbackXl() => _wedge1iconswin_2.StateMachine.SendEvent("cashback_xl");
		public void Wedge1iconswin2_Chests() => _wedge1iconswin_2.StateMachine.SendEvent("chests");
		public void Wedge1iconswin2_CashbackLeprechaun() => _wedge1iconswin_2.StateMachine.SendEvent("cashback_leprechaun");
		public void Wedge1iconswin2_CashbackMaxWin() => _wedge1iconswin_2.StateMachine.SendEvent("cashback_max_win");
		public void Wedge1iconswin2_BoostMode() => _wedge1iconswin_2.StateMachine.SendEvent("boost_mode");
		public void Wedge1iconswin2_UltraBoost() => _wedge1iconswin_2.StateMachine.SendEvent("ultra_boost");
		public void Wedge1iconswin2_CashbackLoseSpins() => _wedge1iconswin_2.StateMachine.SendEvent("cashback_lose_spins");
		public void Wedge1iconswin2_ExpressLobbyBonus() => _wedge1iconswin_2.StateMachine.SendEvent("express_lobby_bonus");
		public void Wedge1iconswin2_FriendsGifts() => _wedge1iconswin_2.StateMachine.SendEvent("friends_gifts");
		public void Wedge1iconswin2_TripleCoinsGift() => _wedge1iconswin_2.StateMachine.SendEvent("triple_coins_gift");
		public void Wedge1iconswin2_Treats() => _wedge1iconswin_2.StateMachine.SendEvent("treats");
		public void Wedge1iconswin2_Crowns() => _wedge1iconswin_2.StateMachine.SendEvent("crowns");
		public void Wedge1iconswin2_Jackpot() => _wedge1iconswin_2.StateMachine.SendEvent("jackpot");
		public void Wedge1iconswin2_LobbyBonus() => _wedge1iconswin_2.StateMachine.SendEvent("lobby_bonus");
		public void Wedge1iconswin2_DoubleXp() => _wedge1iconswin_2.StateMachine.SendEvent("double_xp");
		public void Wedge1iconswin2_TripleXp() => _wedge1iconswin_2.StateMachine.SendEvent("triple_xp");
		public void Wedge1iconswin2_QuadXp() => _wedge1iconswin_2.StateMachine.SendEvent("quad_xp");
		public void Wedge1iconswin2_Promocode() => _wedge1iconswin_2.StateMachine.SendEvent("promocode");
		public void Wedge1iconswin2_FreeSpins() => _wedge1iconswin_2.StateMachine.SendEvent("free_spins");
		/// <summary>
		/// The last reward wrapper of this slot. New events are added as one-line methods like this
		/// one, with the string matching the machine's event name exactly.
		/// </summary>
		public void Wedge1iconswin2_WashMe() => _wedge1iconswin_2.StateMachine.SendEvent("wash_me");
		#endregion //Wedge1iconswin_2

		#region Wedge1iconswin_2jackpot
		/// <summary>
		/// The jackpot element beside the second icon slot of wedge 1. It takes the same "default"
		/// and "win" events as the jackpot element beside the first slot.
		/// </summary>
		public void Wedge1iconswin2jackpot_Default() => _wedge1iconswin_2jackpot.StateMachine.SendEvent("default");
		public void Wedge1iconswin2jackpot_Win() => _wedge1iconswin_2jackpot.StateMachine.SendEvent("win");
		#endregion //Wedge1iconswin_2jackpot

		#region Wedge3
		/// <summary>
		/// Wedge 3 repeats wedge 1's structure: a base element with "static" and "upgrade", then
		/// two icon slots, each followed by a jackpot element.
		/// </summary>
		public void Wedge3_Static() => _wedge3.StateMachine.SendEvent("static");
		public void Wedge3_Upgrade() => _wedge3.StateMachine.SendEvent("upgrade");
		#endregion //Wedge3

		#region Wedge3iconswin_1
		/// <summary>
		/// Only the field and the method prefix differ from the wedge 1 wrappers.
		/// Wedge3iconswin1_Default sends "default" to _wedge3iconswin_1 and to no other element.
		/// </summary>
		public void Wedge3iconswin1_Default() => _wedge3iconswin_1.StateMachine.SendEvent("default");
		public void Wedge3iconswin1_CashbackXl() => _wedge3iconswin_1.StateMachine.SendEvent("cashback_xl");
		public void Wedge3iconswin1_Chests() => _wedge3iconswin_1.StateMachine.SendEvent("chests");
		public void Wedge3iconswin1_CashbackLeprechaun() => _wedge3iconswin_1.StateMachine.SendEvent("cashback_leprechaun");
		public void Wedge3iconswin1_CashbackMaxWin() => _wedge3iconswin_1.StateMachine.SendEvent("cashback_max_win");
		public void Wedge3iconswin1_BoostMode() => _wedge3iconswin_1.StateMachine.SendEvent("boost_mode");
		public void Wedge3iconswin1_UltraBoost() => _wedge3iconswin_1.StateMachine.SendEvent("ultra_boost");
		public void Wedge3iconswin1_CashbackLoseSpins() => _wedge3iconswin_1.StateMachine.SendEvent("cashback_lose_spins");
		public void Wedge3iconswin1_ExpressLobbyBonus() => _wedge3iconswin_1.StateMachine.SendEvent("express_lobby_bonus");
		public void Wedge3iconswin1_FriendsGifts() => _wedge3iconswin_1.StateMachine.SendEvent("friends_gifts");
		public void Wedge3iconswin1_TripleCoinsGift() => _wedge3iconswin_1.StateMachine.SendEvent("triple_coins_gift");
		public void Wedge3iconswin1_Treats() => _wedge3iconswin_1.StateMachine.SendEvent("treats");
		public void Wedge3iconswin1_Crowns() => _wedge3iconswin_1.StateMachine.SendEvent("crowns");
		public void Wedge3iconswin1_Jackpot() => _wedge3iconswin_1.StateMachine.SendEvent("jackpot");
		public void Wedge3iconswin1_LobbyBonus() => _wedge3iconswin_1.StateMachine.SendEvent("lobby_bonus");
		public void Wedge3iconswin1_DoubleXp() => _wedge3iconswin_1.StateMachine.SendEvent("double_xp");
		public void Wedge3iconswin1_TripleXp() => _wedge3iconswin_1.StateMachine.SendEvent("triple_xp");
		public void Wedge3iconswin1_QuadXp() => _wedge3iconswin_1.StateMachine.SendEvent("quad_xp");
		public void Wedge3iconswin1_Promocode() => _wedge3iconswin_1.StateMachine.SendEvent("promocode");
		public void Wedge3iconswin1_FreeSpins() => _wedge3iconswin_1.StateMachine.SendEvent("free_spins");
		public void Wedge3iconswin1_WashMe() => _wedge3iconswin_1.StateMachine.SendEvent("wash_me");
		#endregion //Wedge3iconswin_1

		#region Wedge3iconswin_1jackpot
		/// <summary>
		/// Drives the jackpot element of wedge 3's first icon slot. A null field throws here, just
		/// as it does in the icon-slot wrappers.
		/// </summary>
		public void Wedge3iconswin1jackpot_Default() => _wedge3iconswin_1jackpot.StateMachine.SendEvent("default");
		public void Wedge3iconswin1jackpot_Win() => _wedge3iconswin_1jackpot.StateMachine.SendEvent("win");
		#endregion //Wedge3iconswin_1jackpot

		#region Wedge3iconswin_2
		public void Wedge3iconswin2_Default() => _wedge3iconswin_2.StateMachine.SendEvent("default");
		public void Wedge3iconswin2_CashbackXl() => _wedge3iconswin_2.StateMachine.SendEvent("cashback_xl");
		public void Wedge3iconswin2_Chests() => _wedge3iconswin_2.StateMachine.SendEvent("chests");
		public void Wedge3iconswin2_CashbackLeprechaun() => _wedge3iconswin_2.StateMachine.SendEvent("cashback_leprechaun");
		public void Wedge3iconswin2_CashbackMaxWin() => _wedge3iconswin_2.StateMachine.SendEvent("cashback_max_win");
		public void Wedge3iconswin2_BoostMode() => _wedge3iconswin_2.StateMachine.SendEvent("boost_mode");
		public void Wedge3iconswin2_UltraBoost() => _wedge3iconswin_2.StateMachine.SendEvent("ultra_boost");
		public void Wedge3iconswin2_CashbackLoseSpins() => _wedge3iconswin_2.StateMachine.SendEvent("cashback_lose_spins");
		public void Wedge3iconswin2_ExpressLobbyBonus() => _wedge3iconswin_2.StateMachine.SendEvent("express_lobby_bonus");
		public void Wedge3iconswin2_FriendsGifts() => _wedge3iconswin_2.StateMachine.SendEvent("friends_gifts");
		public void Wedge3iconswin2_TripleCoinsGift() => _wedge3iconswin_2.StateMachine.SendEvent("triple_coins_gift");
		public void Wedge3iconswin2_Treats() => _wedge3iconswin_2.StateMachine.SendEvent("treats");
		public void Wedge3iconswin2_Crowns() => _wedge3iconswin_2.StateMachine.SendEvent("crowns");
		public void Wedge3iconswin2_Jackpot() => _wedge3iconswin_2.StateMachine.SendEvent("jackpot");
		public void Wedge3iconswin2_LobbyBonus() => _wedge3iconswin_2.StateMachine.SendEvent("lobby_bonus");
		public void Wedge3iconswin2_DoubleXp() => _wedge3iconswin_2.StateMachine.SendEvent("double_xp");
		public void Wedge3iconswin2_TripleXp() => _wedge3iconswin_2.StateMachine.SendEvent("triple_xp");
		public void Wedge3iconswin2_QuadXp() => _wedge3iconswin_2.StateMachine.SendEvent("quad_xp");
		public void Wedge3iconswin2_Promocode() => _wedge3iconswin_2.StateMachine.SendEvent("promocode");
		public void Wedge3iconswin2_FreeSpins() => _wedge3iconswin_2.StateMachine.SendEvent("free_spins");
		public void Wedge3iconswin2_WashMe() => _wedge3iconswin_2.StateMachine.SendEvent("wash_me");
		#endregion //Wedge3iconswin_2

		#region Wedge3iconswin_2jackpot
		/// <summary>
		/// The jackpot element of wedge 3's second slot is the last jackpot region in this set of
		/// wrappers.
		/// </summary>
		public void Wedge3iconswin2jackpot_Default() => _wedge3iconswin_2jackpot.StateMachine.SendEvent("default");
		public void Wedge3iconswin2jackpot_Win() => _wedge3iconswin_2jackpot.StateMachine.SendEvent("win");
		#endregion //Wedge3iconswin_2jackpot

		#region Wedge5
		/// <summary>
		/// Wedge 5's base element uses the same "static" and "upgrade" pair as wedges 1 and 3.
		/// </summary>
		public void Wedge5_Static() => _wedge5.StateMachine.SendEvent("static");
		public void Wedge5_Upgrade() => _wedge5.StateMachine.SendEvent("upgrade");
		#endregion //Wedge5

		#region Wedge5iconswin_1
		/// <summary>
		/// The first icon slot of wedge 5 has the full 21-event list, with "default" as the first
		/// event.
		/// </summary>
		public void Wedge5iconswin1_Default() => _wedge5iconswin_1.StateMachine.SendEvent("default");
		public void Wedge5iconswin1_CashbackXl() => _wedge5iconswin_1.StateMachine.SendEvent("cashback_xl");
		public void Wedge5iconswin1_Chests() => _wedge5iconswin_1.StateMachine.SendEvent("chests");
		public void Wedge5iconswin1_CashbackLeprechaun() => _wedge5iconswin_1.StateMachine.SendEvent("cashback_leprechaun");
		public void Wedge5iconswin1_CashbackMaxWin() => _wedge5iconswin_1.StateMachine.SendEvent("cashback_max_win");
		public void Wedge5iconswin1_BoostMode() => _wedge5iconswin_1.StateMachine.SendEvent("boost_mode");
		public void Wedge5iconswin1_UltraBoost() => _wedge5iconswin_1.StateMachine.SendEvent("ultra_boost");
		public void Wedge5iconswin1_CashbackLoseSpins() => _wedge5iconswin_1.StateMachine.SendEvent("cashback_lose_spins");
		public void Wedge5iconswin1_ExpressLobbyBonus() => _wedge5iconswin_1.StateMachine.SendEvent("express_lobby_bonus");
		public void Wedge5iconswin1_FriendsGifts() => _wedge5iconswin_1.StateMachine.SendEvent("friends_gifts");
		public void Wedge5iconswin1_TripleCoinsGift() => _wedge5iconswin_1.StateMachine.SendEvent("triple_coins_gift");
		public void Wedge5iconswin1_Treats() => _wedge5iconswin_1.StateMachine.SendEvent("treats");
		public void Wedge5iconswin1_Crowns() => _wedge5iconswin_1.StateMachine.SendEvent("crowns");
		public void Wedge5iconswin1_Jackpot() => _wedge5iconswin_1.StateMachine.SendEvent("jackpot");
		public void Wedge5iconswin1_LobbyBonus() => _wedge5iconswin_1.StateMachine.SendEvent("lobby_bonus");
		public void Wedge5iconswin1_DoubleXp() => _wedge5iconswin_1.StateMachine.SendEvent("double_xp");
		public void Wedge5iconswin1_TripleXp() => _wedge5iconswin_1.StateMachine.SendEvent("triple_xp");
		public void Wedge5iconswin1_QuadXp() => _wedge5iconswin_1.StateMachine.SendEvent("quad_xp");
		public void Wedge5iconswin1_Promocode() => _wedge5iconswin_1.StateMachine.SendEvent("promocode");
		public void Wedge5iconswin1_FreeSpins() => _wedge5iconswin_1.StateMachine.SendEvent("free_spins");
		public void Wedge5iconswin1_WashMe() => _wedge5iconswin_1.StateMachine.SendEvent("wash_me");
		#endregion //Wedge5iconswin_1

		#region Wedge5iconswin_1jackpot
		/// <summary>
		/// Drives the jackpot element of wedge 5's first icon slot with the usual "default" and
		/// "win" events.
		/// </summary>
		public void Wedge5iconswin1jackpot_Default() => _wedge5iconswin_1jackpot.StateMachine.SendEvent("default");
		public void Wedge5iconswin1jackpot_Win() => _wedge5iconswin_1jackpot.StateMachine.SendEvent("win");
		#endregion //Wedge5iconswin_1jackpot

		#region Wedge5iconswin_2
		/// <summary>
		/// The second icon slot of wedge 5 is driven only through the wrappers in this region,
		/// which run from "default" to "crowns".
		/// </summary>
		public void Wedge5iconswin2_Default() => _wedge5iconswin_2.StateMachine.SendEvent("default");
		public void Wedge5iconswin2_CashbackXl() => _wedge5iconswin_2.StateMachine.SendEvent("cashback_xl");
		public void Wedge5iconswin2_Chests() => _wedge5iconswin_2.StateMachine.SendEvent("chests");
		public void Wedge5iconswin2_CashbackLeprechaun() => _wedge5iconswin_2.StateMachine.SendEvent("cashback_leprechaun");
		public void Wedge5iconswin2_CashbackMaxWin() => _wedge5iconswin_2.StateMachine.SendEvent("cashback_max_win");
		public void Wedge5iconswin2_BoostMode() => _wedge5iconswin_2.StateMachine.SendEvent("boost_mode");
		public void Wedge5iconswin2_UltraBoost() => _wedge5iconswin_2.StateMachine.SendEvent("ultra_boost");
		public void Wedge5iconswin2_CashbackLoseSpins() => _wedge5iconswin_2.StateMachine.SendEvent("cashback_lose_spins");
		public void Wedge5iconswin2_ExpressLobbyBonus() => _wedge5iconswin_2.StateMachine.SendEvent("express_lobby_bonus");
		public void Wedge5iconswin2_FriendsGifts() => _wedge5iconswin_2.StateMachine.SendEvent("friends_gifts");
		public void Wedge5iconswin2_TripleCoinsGift() => _wedge5iconswin_2.StateMachine.SendEvent("triple_coins_gift");
		public void Wedge5iconswin2_Treats() => _wedge5iconswin_2.StateMachine.SendEvent("treats");
		/// <summary>
		/// The last wrapper in this set. It sends "crowns" to _wedge5iconswin_2, and, like every
		/// method here, changes nothing outside that one machine.
		/// </summary>
		public void Wedge5iconswin2_Crowns() => _wedge5iconswin_2.StateMachine.SendEvent("crowns");
		#endregion //Wedge5iconswin_2
    }
}
