/*
 * Drives the wheel popup's visuals by passing named events to per-slot state machines: every
 * method reads one slot field's StateMachine and calls SendEvent once with a fixed string literal,
 * and does nothing else. Each wedge number has up to three kinds of slot. The wedge itself gets
 * "static" or "upgrade". The icon slots suffixed _1 and _2 get "default" or a reward name. A
 * jackpot slot tied to each icon gets "default" or "win". The methods keep no state beyond those
 * fields and return void, so a caller cannot learn from them whether a machine acted on an event.
 */
using ZALVETIA.Common.UI.UserInterface.Wheel;
using Monosyne;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UI.UserInterface.Pet.Wheel
{
	public partial class PetWheelScreen : ZALVETIA.Common.UI.UserInterface.Popups.PopupV3Layout<Unit>, IWheelScreen
	{
		/// <summary>
		/// Methods are named after their slot field with the underscores dropped, plus the event in
		/// PascalCase; the literal is that event in snake_case, so TripleXp sends "triple_xp". A
		/// misspelled literal still compiles, because the state machine only ever receives a plain
		/// string.
		/// </summary>
		public void Wedge6iconswin2_TripleXp()
		{
			// Reading StateMachine off a null slot field throws NullReferenceException, so
			// _wedge6iconswin_2 has to be assigned before any Wedge6iconswin2 method is called.
			_wedge6iconswin_2.StateMachine.SendEvent("triple_xp");
		}

		public void Wedge6iconswin2_QuadXp()
		{
			_wedge6iconswin_2.StateMachine.SendEvent("quad_xp");
		}

		public void Wedge6iconswin2_Promocode()
		{
			_wedge6iconswin_2.StateMachine.SendEvent("promocode");
		}

		public void Wedge6iconswin2_FreeSpins()
		{
			_wedge6iconswin_2.StateMachine.SendEvent("free_spins");
		}

		public void Wedge6iconswin2_WashMe()
		{
			_wedge6iconswin_2.StateMachine.SendEvent("wash_me");
		}

		/// <summary>
		/// The jackpot slot is its own field, apart from _wedge6iconswin_2, so its events never
		/// reach the icon slot's machine; driving both parts of that icon takes one call to each.
		/// </summary>
		public void Wedge6iconswin2jackpot_Default()
		{
			// "default" is the same literal the icon slots accept, but here it goes only to
			// _wedge6iconswin_2jackpot and leaves _wedge6iconswin_2 where it was.
			_wedge6iconswin_2jackpot.StateMachine.SendEvent("default");
		}

		public void Wedge6iconswin2jackpot_Win()
		{
			_wedge6iconswin_2jackpot.StateMachine.SendEvent("win");
		}

		/// <summary>
		/// In these methods the wedge-level slots _wedge8, _wedge10, _wedge4 and _wedge2 receive
		/// only "static" or "upgrade"; reward names are sent to the iconswin slots instead.
		/// </summary>
		public void Wedge8_Static()
		{
			_wedge8.StateMachine.SendEvent("static");
		}

		/// <summary>
		/// Targets the same _wedge8 machine as Wedge8_Static, so when both run the machine gets
		/// them in call order, and the caller decides which one comes last.
		/// </summary>
		public void Wedge8_Upgrade()
		{
			_wedge8.StateMachine.SendEvent("upgrade");
		}

		/// <summary>
		/// Sending "default" to this icon slot does not touch _wedge8iconswin_1jackpot; a caller
		/// that also wants the jackpot slot on "default" has to call Wedge8iconswin1jackpot_Default
		/// as well.
		/// </summary>
		public void Wedge8iconswin1_Default()
		{
			_wedge8iconswin_1.StateMachine.SendEvent("default");
		}

		/// <summary>
		/// From here down to "wash_me", each method sends ixrolix event to this slot. Only the
		/// last event sent decides what the slot shows, because all of them target the same state
		/// machine.
		/// </summary>
		public void Wedge8iconswin1_CashbackXl()
		{
			// The same reward literals are repeated in every iconswin slot's methods, so
			// "cashback_xl" here is a separate copy from the one in Wedge8iconswin2_CashbackXl;
			// renaming an event means editing each slot's literal by hand.
			_wedge8iconswin_1.StateMachine.SendEvent("cashback_xl");
		}

		public void Wedge8iconswin1_Chests()
		{
			_wedge8iconswin_1.StateMachine.SendEvent("chests");
		}

		public void Wedge8iconswin1_CashbackLeprechaun()
		{
			_wedge8iconswin_1.StateMachine.SendEvent("cashback_leprechaun");
		}

		public void Wedge8iconswin1_CashbackMaxWin()
		{
			_wedge8iconswin_1.StateMachine.SendEvent("cashback_max_win");
		}

		public void Wedge8iconswin1_BoostMode()
		{
			_wedge8iconswin_1.StateMachine.SendEvent("boost_mode");
		}

		public void Wedge8iconswin1_UltraBoost()
		{
			_wedge8iconswin_1.StateMachine.SendEvent("ultra_boost");
		}

		public void Wedge8iconswin1_CashbackLoseSpins()
		{
			_wedge8iconswin_1.StateMachine.SendEvent("cashback_lose_spins");
		}

		public void Wedge8iconswin1_ExpressLobbyBonus()
		{
			_wedge8iconswin_1.StateMachine.SendEvent("express_lobby_bonus");
		}

		public void Wedge8iconswin1_FriendsGifts()
		{
			_wedge8iconswin_1.StateMachine.SendEvent("friends_gifts");
		}

		public void Wedge8iconswin1_TripleCoinsGift()
		{
			_wedge8iconswin_1.StateMachine.SendEvent("triple_coins_gift");
		}

		public void Wedge8iconswin1_Treats()
		{
			_wedge8iconswin_1.StateMachine.SendEvent("treats");
		}

		public void Wedge8iconswin1_Crowns()
		{
			_wedge8iconswin_1.StateMachine.SendEvent("crowns");
		}

		/// <summary>
		/// Here "jackpot" is one reward name among the others sent to _wedge8iconswin_1, and it is
		/// a separate event from "win", which goes to the separate _wedge8iconswin_1jackpot slot.
		/// </summary>
		public void Wedge8iconswin1_Jackpot()
		{
			_wedge8iconswin_1.StateMachine.SendEvent("jackpot");
		}

		public void Wedge8iconswin1_LobbyBonus()
		{
			_wedge8iconswin_1.StateMachine.SendEvent("lobby_bonus");
		}

		public void Wedge8iconswin1_DoubleXp()
		{
			_wedge8iconswin_1.StateMachine.SendEvent("double_xp");
		}

		public void Wedge8iconswin1_TripleXp()
		{
			_wedge8iconswin_1.StateMachine.SendEvent("triple_xp");
		}

		public void Wedge8iconswin1_QuadXp()
		{
			_wedge8iconswin_1.StateMachine.SendEvent("quad_xp");
		}

		public void Wedge8iconswin1_Promocode()
		{
			_wedge8iconswin_1.StateMachine.SendEvent("promocode");
		}

		public void Wedge8iconswin1_FreeSpins()
		{
			_wedge8iconswin_1.StateMachine.SendEvent("free_spins");
		}

		public void Wedge8iconswin1_WashMe()
		{
			_wedge8iconswin_1.StateMachine.SendEvent("wash_me");
		}

		/// <summary>
		/// The first icon of wedge 8 has its own jackpot slot, separate from
		/// _wedge8iconswin_2jackpot, so a win can be shown on one icon of the wedge without the
		/// other.
		/// </summary>
		public void Wedge8iconswin1jackpot_Default()
		{
			_wedge8iconswin_1jackpot.StateMachine.SendEvent("default");
		}

		/// <summary>
		/// Sends only to the jackpot slot. For example, Wedge8iconswin1_Jackpot followed by
		/// Wedge8iconswin1jackpot_Win puts "jackpot" on _wedge8iconswin_1 and "win" on
		/// _wedge8iconswin_1jackpot, two machines with one event each.
		/// </summary>
		public void Wedge8iconswin1jackpot_Win()
		{
			_wedge8iconswin_1jackpot.StateMachine.SendEvent("win");
		}

		/// <summary>
		/// The second icon of wedge 8 has the same set of events as the first. To show cashback_xl
		/// on both icons, a caller runs Wedge8iconswin1_CashbackXl and Wedge8iconswin2_CashbackXl,
		/// which send "cashback_xl" to two separate machines.
		/// </summary>
		public void Wedge8iconswin2_Default()
		{
			_wedge8iconswin_2.StateMachine.SendEvent("default");
		}

		public void Wedge8iconswin2_CashbackXl()
		{
			_wedge8iconswin_2.StateMachine.SendEvent("cashback_xl");
		}

		public void Wedge8iconswin2_Chests()
		{
			_wedge8iconswin_2.StateMachine.SendEvent("chests");
		}

		public void Wedge8iconswin2_CashbackLeprechaun()
		{
			_wedge8iconswin_2.StateMachine.SendEvent("cashback_leprechaun");
		}

		public void Wedge8iconswin2_CashbackMaxWin()
		{
			_wedge8iconswin_2.StateMachine.SendEvent("cashback_max_win");
		}

		public void Wedge8iconswin2_BoostMode()
		{
			_wedge8iconswin_2.StateMachine.SendEvent("boost_mode");
		}

		public void Wedge8iconswin2_UltraBoost()
		{
			_wedge8iconswin_2.StateMachine.SendEvent("ultra_boost");
		}

		public void Wedge8iconswin2_CashbackLoseSpins()
		{
			_wedge8iconswin_2.StateMachine.SendEvent("cashback_lose_spins");
		}

		public void Wedge8iconswin2_ExpressLobbyBonus()
		{
			_wedge8iconswin_2.StateMachine.SendEvent("express_lobby_bonus");
		}

		public void Wedge8iconswin2_FriendsGifts()
		{
			_wedge8iconswin_2.StateMachine.SendEvent("friends_gifts");
		}

		public void Wedge8iconswin2_TripleCoinsGift()
		{
			_wedge8iconswin_2.StateMachine.SendEvent("triple_coins_gift");
		}

		public void Wedge8iconswin2_Treats()
		{
			_wedge8iconswin_2.StateMachine.SendEvent("treats");
		}

		public void Wedge8iconswin2_Crowns()
		{
			_wedge8iconswin_2.StateMachine.SendEvent("crowns");
		}

		/// <summary>
		/// As with the first icon, "jackpot" here stays on _wedge8iconswin_2; any "win" for this
		/// icon goes through Wedge8iconswin2jackpot_Win instead.
		/// </summary>
		public void Wedge8iconswin2_Jackpot()
		{
			_wedge8iconswin_2.StateMachine.SendEvent("jackpot");
		}

		public void Wedge8iconswin2_LobbyBonus()
		{
			_wedge8iconswin_2.StateMachine.SendEvent("lobby_bonus");
		}

		public void Wedge8iconswin2_DoubleXp()
		{
			_wedge8iconswin_2.StateMachine.SendEvent("double_xp");
		}

		public void Wedge8iconswin2_TripleXp()
		{
			_wedge8iconswin_2.StateMachine.SendEvent("triple_xp");
		}

		public void Wedge8iconswin2_QuadXp()
		{
			_wedge8iconswin_2.StateMachine.SendEvent("quad_xp");
		}

		public void Wedge8iconswin2_Promocode()
		{
			_wedge8iconswin_2.StateMachine.SendEvent("promocode");
		}

		public void Wedge8iconswin2_FreeSpins()
		{
			_wedge8iconswin_2.StateMachine.SendEvent("free_spins");
		}

		public void Wedge8iconswin2_WashMe()
		{
			_wedge8iconswin_2.StateMachine.SendEvent("wash_me");
		}

		/// <summary>
		/// Resets only the second icon's jackpot slot; _wedge8iconswin_1jackpot keeps whatever
		/// event it last received.
		/// </summary>
		public void Wedge8iconswin2jackpot_Default()
		{
			_wedge8iconswin_2jackpot.StateMachine.SendEvent("default");
		}

		public void Wedge8iconswin2jackpot_Win()
		{
			_wedge8iconswin_2jackpot.StateMachine.SendEvent("win");
		}

		/// <summary>
		/// Wedge 10 repeats wedge 8's layout field for field: one wedge slot, two icon slots and
		/// two jackpot slots, each driven only by its own methods.
		/// </summary>
		public void Wedge10_Static()
		{
			_wedge10.StateMachine.SendEvent("static");
		}

		/// <summary>
		/// Like Wedge8_Upgrade, this reaches only _wedge10, so upgrading one wedge leaves the wedge
		/// slots of the other numbers unchanged.
		/// </summary>
		public void Wedge10_Upgrade()
		{
			_wedge10.StateMachine.SendEvent("upgrade");
		}

		/// <summary>
		/// The wedge number in the method name has to match the field it touches. Wedge10iconswin1
		/// methods use only _wedge10iconswin_1, so copying a method for another wedge means
		/// changing the name and the field together.
		/// </summary>
		public void Wedge10iconswin1_Default()
		{
			_wedge10iconswin_1.StateMachine.SendEvent("default");
		}

		public void Wedge10iconswin1_CashbackXl()
		{
			_wedge10iconswin_1.StateMachine.SendEvent("cashback_xl");
		}

		public void Wedge10iconswin1_Chests()
		{
			_wedge10iconswin_1.StateMachine.SendEvent("chests");
		}

		public void Wedge10iconswin1_CashbackLeprechaun()
		{
			_wedge10iconswin_1.StateMachine.SendEvent("cashback_leprechaun");
		}

		public void Wedge10iconswin1_CashbackMaxWin()
		{
			_wedge10iconswin_1.StateMachine.SendEvent("cashback_max_win");
		}

		public void Wedge10iconswin1_BoostMode()
		{
			_wedge10iconswin_1.StateMachine.SendEvent("boost_mode");
		}

		public void Wedge10iconswin1_UltraBoost()
		{
			_wedge10iconswin_1.StateMachine.SendEvent("ultra_boost");
		}

		public void Wedge10iconswin1_CashbackLoseSpins()
		{
			_wedge10iconswin_1.StateMachine.SendEvent("cashback_lose_spins");
		}

		public void Wedge10iconswin1_ExpressLobbyBonus()
		{
			_wedge10iconswin_1.StateMachine.SendEvent("express_lobby_bonus");
		}

		public void Wedge10iconswin1_FriendsGifts()
		{
			_wedge10iconswin_1.StateMachine.SendEvent("friends_gifts");
		}

		public void Wedge10iconswin1_TripleCoinsGift()
		{
			_wedge10iconswin_1.StateMachine.SendEvent("triple_coins_gift");
		}

		public void Wedge10iconswin1_Treats()
		{
			_wedge10iconswin_1.StateMachine.SendEvent("treats");
		}

		public void Wedge10iconswin1_Crowns()
		{
			_wedge10iconswin_1.StateMachine.SendEvent("crowns");
		}

		public void Wedge10iconswin1_Jackpot()
		{
			_wedge10iconswin_1.StateMachine.SendEvent("jackpot");
		}

		public void Wedge10iconswin1_LobbyBonus()
		{
			_wedge10iconswin_1.StateMachine.SendEvent("lobby_bonus");
		}

		public void Wedge10iconswin1_DoubleXp()
		{
			_wedge10iconswin_1.StateMachine.SendEvent("double_xp");
		}

		public void Wedge10iconswin1_TripleXp()
		{
			_wedge10iconswin_1.StateMachine.SendEvent("triple_xp");
		}

		public void Wedge10iconswin1_QuadXp()
		{
			_wedge10iconswin_1.StateMachine.SendEvent("quad_xp");
		}

		public void Wedge10iconswin1_Promocode()
		{
			_wedge10iconswin_1.StateMachine.SendEvent("promocode");
		}

		public void Wedge10iconswin1_FreeSpins()
		{
			_wedge10iconswin_1.StateMachine.SendEvent("free_spins");
		}

		public void Wedge10iconswin1_WashMe()
		{
			_wedge10iconswin_1.StateMachine.SendEvent("wash_me");
		}

		/// <summary>
		/// Belongs to the first icon of wedge 10; the "default" event here and the one in
		/// Wedge10iconswin1_Default go to two different fields.
		/// </summary>
		public void Wedge10iconswin1jackpot_Default()
		{
			_wedge10iconswin_1jackpot.StateMachine.SendEvent("default");
		}

		public void Wedge10iconswin1jackpot_Win()
		{
			_wedge10iconswin_1jackpot.StateMachine.SendEvent("win");
		}

		/// <summary>
		/// Same events as Wedge10iconswin1, sent to _wedge10iconswin_2, so the two icons of wedge
		/// 10 can end up on different rewards, for example "treats" on one and "crowns" on the
		/// other.
		/// </summary>
		public void Wedge10iconswin2_Default()
		{
			_wedge10iconswin_2.StateMachine.SendEvent("default");
		}

		public void Wedge10iconswin2_CashbackXl()
		{
			_wedge10iconswin_2.StateMachine.SendEvent("cashback_xl");
		}

		public void Wedge10iconswin2_Chests()
		{
			_wedge10iconswin_2.StateMachine.SendEvent("chests");
		}

		public void Wedge10iconswin2_CashbackLeprechaun()
		{
			_wedge10iconswin_2.StateMachine.SendEvent("cashback_leprechaun");
		}

		public void Wedge10iconswin2_CashbackMaxWin()
		{
			_wedge10iconswin_2.StateMachine.SendEvent("cashback_max_win");
		}

		public void Wedge10iconswin2_BoostMode()
		{
			_wedge10iconswin_2.StateMachine.SendEvent("boost_mode");
		}

		public void Wedge10iconswin2_UltraBoost()
		{
			_wedge10iconswin_2.StateMachine.SendEvent("ultra_boost");
		}

		public void Wedge10iconswin2_CashbackLoseSpins()
		{
			_wedge10iconswin_2.StateMachine.SendEvent("cashback_lose_spins");
		}

		public void Wedge10iconswin2_ExpressLobbyBonus()
		{
			_wedge10iconswin_2.StateMachine.SendEvent("express_lobby_bonus");
		}

		public void Wedge10iconswin2_FriendsGifts()
		{
			_wedge10iconswin_2.StateMachine.SendEvent("friends_gifts");
		}

		public void Wedge10iconswin2_TripleCoinsGift()
		{
			_wedge10iconswin_2.StateMachine.SendEvent("triple_coins_gift");
		}

		public void Wedge10iconswin2_Treats()
		{
			_wedge10iconswin_2.StateMachine.SendEvent("treats");
		}

		public void Wedge10iconswin2_Crowns()
		{
			_wedge10iconswin_2.StateMachine.SendEvent("crowns");
		}

		public void Wedge10iconswin2_Jackpot()
		{
			_wedge10iconswin_2.StateMachine.SendEvent("jackpot");
		}

		public void Wedge10iconswin2_LobbyBonus()
		{
			_wedge10iconswin_2.StateMachine.SendEvent("lobby_bonus");
		}

		public void Wedge10iconswin2_DoubleXp()
		{
			_wedge10iconswin_2.StateMachine.SendEvent("double_xp");
		}

		public void Wedge10iconswin2_TripleXp()
		{
			_wedge10iconswin_2.StateMachine.SendEvent("triple_xp");
		}

		public void Wedge10iconswin2_QuadXp()
		{
			_wedge10iconswin_2.StateMachine.SendEvent("quad_xp");
		}

		public void Wedge10iconswin2_Promocode()
		{
			_wedge10iconswin_2.StateMachine.SendEvent("promocode");
		}

		public void Wedge10iconswin2_FreeSpins()
		{
			_wedge10iconswin_2.StateMachine.SendEvent("free_spins");
		}

		public void Wedge10iconswin2_WashMe()
		{
			_wedge10iconswin_2.StateMachine.SendEvent("wash_me");
		}

		/// <summary>
		/// Pairs with Wedge10iconswin2jackpot_Win on the same machine; the two differ only in the
		/// literal they pass.
		/// </summary>
		public void Wedge10iconswin2jackpot_Default()
		{
			_wedge10iconswin_2jackpot.StateMachine.SendEvent("default");
		}

		public void Wedge10iconswin2jackpot_Win()
		{
			_wedge10iconswin_2jackpot.StateMachine.SendEvent("win");
		}

		/// <summary>
		/// Wedge 4 follows the same pattern as wedges 8 and 10, with "static" and "upgrade"
		/// reaching only _wedge4.
		/// </summary>
		public void Wedge4_Static()
		{
			_wedge4.StateMachine.SendEvent("static");
		}

		public void Wedge4_Upgrade()
		{
			_wedge4.StateMachine.SendEvent("upgrade");
		}

		/// <summary>
		/// Before any reward or "default" method for wedge 4's first icon runs, _wedge4iconswin_1
		/// must already be assigned; otherwise reading its StateMachine throws
		/// NullReferenceException.
		/// </summary>
		public void Wedge4iconswin1_Default()
		{
			_wedge4iconswin_1.StateMachine.SendEvent("default");
		}

		public void Wedge4iconswin1_CashbackXl()
		{
			_wedge4iconswin_1.StateMachine.SendEvent("cashback_xl");
		}

		public void Wedge4iconswin1_Chests()
		{
			_wedge4iconswin_1.StateMachine.SendEvent("chests");
		}

		public void Wedge4iconswin1_CashbackLeprechaun()
		{
			_wedge4iconswin_1.StateMachine.SendEvent("cashback_leprechaun");
		}

		public void Wedge4iconswin1_CashbackMaxWin()
		{
			_wedge4iconswin_1.StateMachine.SendEvent("cashback_max_win");
		}

		public void Wedge4iconswin1_BoostMode()
		{
			_wedge4iconswin_1.StateMachine.SendEvent("boost_mode");
		}

		public void Wedge4iconswin1_UltraBoost()
		{
			_wedge4iconswin_1.StateMachine.SendEvent("ultra_boost");
		}

		public void Wedge4iconswin1_CashbackLoseSpins()
		{
			_wedge4iconswin_1.StateMachine.SendEvent("cashback_lose_spins");
		}

		public void Wedge4iconswin1_ExpressLobbyBonus()
		{
			_wedge4iconswin_1.StateMachine.SendEvent("express_lobby_bonus");
		}

		public void Wedge4iconswin1_FriendsGifts()
		{
			_wedge4iconswin_1.StateMachine.SendEvent("friends_gifts");
		}

		public void Wedge4iconswin1_TripleCoinsGift()
		{
			_wedge4iconswin_1.StateMachine.SendEvent("triple_coins_gift");
		}

		public void Wedge4iconswin1_Treats()
		{
			_wedge4iconswin_1.StateMachine.SendEvent("treats");
		}

		public void Wedge4iconswin1_Crowns()
		{
			_wedge4iconswin_1.StateMachine.SendEvent("crowns");
		}

		public void Wedge4iconswin1_Jackpot()
		{
			_wedge4iconswin_1.StateMachine.SendEvent("jackpot");
		}

		public void Wedge4iconswin1_LobbyBonus()
		{
			_wedge4iconswin_1.StateMachine.SendEvent("lobby_bonus");
		}

		public void Wedge4iconswin1_DoubleXp()
		{
			_wedge4iconswin_1.StateMachine.SendEvent("double_xp");
		}

		public void Wedge4iconswin1_TripleXp()
		{
			_wedge4iconswin_1.StateMachine.SendEvent("triple_xp");
		}

		public void Wedge4iconswin1_QuadXp()
		{
			_wedge4iconswin_1.StateMachine.SendEvent("quad_xp");
		}

		public void Wedge4iconswin1_Promocode()
		{
			_wedge4iconswin_1.StateMachine.SendEvent("promocode");
		}

		public void Wedge4iconswin1_FreeSpins()
		{
			_wedge4iconswin_1.StateMachine.SendEvent("free_spins");
		}

		public void Wedge4iconswin1_WashMe()
		{
			_wedge4iconswin_1.StateMachine.SendEvent("wash_me");
		}

		/// <summary>
		/// The jackpot slot for wedge 4's first icon is _wedge4iconswin_1jackpot. Its "default" and
		/// "win" events do not reach _wedge4iconswin_1 or _wedge4iconswin_2jackpot.
		/// </summary>
		public void Wedge4iconswin1jackpot_Default()
		{
			_wedge4iconswin_1jackpot.StateMachine.SendEvent("default");
		}

		public void Wedge4iconswin1jackpot_Win()
		{
			_wedge4iconswin_1jackpot.StateMachine.SendEvent("win");
		}

		/// <summary>
		/// The second icon of wedge 4 gets the same events as the first, but through its own
		/// _wedge4iconswin_2 field.
		/// </summary>
		public void Wedge4iconswin2_Default()
		{
			_wedge4iconswin_2.StateMachine.SendEvent("default");
		}

		public void Wedge4iconswin2_CashbackXl()
		{
			_wedge4iconswin_2.StateMachine.SendEvent("cashback_xl");
		}

		public void Wedge4iconswin2_Chests()
		{
			_wedge4iconswin_2.StateMachine.SendEvent("chests");
		}

		public void Wedge4iconswin2_CashbackLeprechaun()
		{
			_wedge4iconswin_2.StateMachine.SendEvent("cashback_leprechaun");
		}

		public void Wedge4iconswin2_CashbackMaxWin()
		{
			_wedge4iconswin_2.StateMachine.SendEvent("cashback_max_win");
		}

		public void Wedge4iconswin2_BoostMode()
		{
			_wedge4iconswin_2.StateMachine.SendEvent("boost_mode");
		}

		public void Wedge4iconswin2_UltraBoost()
		{
			_wedge4iconswin_2.StateMachine.SendEvent("ultra_boost");
		}

		public void Wedge4iconswin2_CashbackLoseSpins()
		{
			_wedge4iconswin_2.StateMachine.SendEvent("cashback_lose_spins");
		}

		public void Wedge4iconswin2_ExpressLobbyBonus()
		{
			_wedge4iconswin_2.StateMachine.SendEvent("express_lobby_bonus");
		}

		public void Wedge4iconswin2_FriendsGifts()
		{
			_wedge4iconswin_2.StateMachine.SendEvent("friends_gifts");
		}

		public void Wedge4iconswin2_TripleCoinsGift()
		{
			_wedge4iconswin_2.StateMachine.SendEvent("triple_coins_gift");
		}

		public void Wedge4iconswin2_Treats()
		{
			_wedge4iconswin_2.StateMachine.SendEvent("treats");
		}

		public void Wedge4iconswin2_Crowns()
		{
			_wedge4iconswin_2.StateMachine.SendEvent("crowns");
		}

		public void Wedge4iconswin2_Jackpot()
		{
			_wedge4iconswin_2.StateMachine.SendEvent("jackpot");
		}

		public void Wedge4iconswin2_LobbyBonus()
		{
			_wedge4iconswin_2.StateMachine.SendEvent("lobby_bonus");
		}

		public void Wedge4iconswin2_DoubleXp()
		{
			_wedge4iconswin_2.StateMachine.SendEvent("double_xp");
		}

		public void Wedge4iconswin2_TripleXp()
		{
			_wedge4iconswin_2.StateMachine.SendEvent("triple_xp");
		}

		public void Wedge4iconswin2_QuadXp()
		{
			_wedge4iconswin_2.StateMachine.SendEvent("quad_xp");
		}

		public void Wedge4iconswin2_Promocode()
		{
			_wedge4iconswin_2.StateMachine.SendEvent("promocode");
		}

		public void Wedge4iconswin2_FreeSpins()
		{
			_wedge4iconswin_2.StateMachine.SendEvent("free_spins");
		}

		public void Wedge4iconswin2_WashMe()
		{
			_wedge4iconswin_2.StateMachine.SendEvent("wash_me");
		}

		/// <summary>
		/// "default" on _wedge4iconswin_2jackpot here is independent of Wedge4iconswin2_Default,
		/// which sends the same literal to the icon slot.
		/// </summary>
		public void Wedge4iconswin2jackpot_Default()
		{
			_wedge4iconswin_2jackpot.StateMachine.SendEvent("default");
		}

		public void Wedge4iconswin2jackpot_Win()
		{
			_wedge4iconswin_2jackpot.StateMachine.SendEvent("win");
		}

		/// <summary>
		/// Wedge 2 starts with the same two wedge-level events as the other wedges, sent only to
		/// _wedge2.
		/// </summary>
		public void Wedge2_Static()
		{
			_wedge2.StateMachine.SendEvent("static");
		}

		public void Wedge2_Upgrade()
		{
			_wedge2.StateMachine.SendEvent("upgrade");
		}

		/// <summary>
		/// From here on, the wedge 2 icon methods send to _wedge2iconswin_1 only; none of them
		/// touch _wedge2.
		/// </summary>
		public void Wedge2iconswin1_Default()
		{
			_wedge2iconswin_1.StateMachine.SendEvent("default");
		}

		public void Wedge2iconswin1_CashbackXl()
		{
			_wedge2iconswin_1.StateMachine.SendEvent("cashback_xl");
		}

		public void Wedge2iconswin1_Chests()
		{
			_wedge2iconswin_1.StateMachine.SendEvent("chests");
		}

		public void Wedge2iconswin1_CashbackLeprechaun()
		{
			_wedge2iconswin_1.StateMachine.SendEvent("cashback_leprechaun");
		}

		public void Wedge2iconswin1_CashbackMaxWin()
		{
			_wedge2iconswin_1.StateMachine.SendEvent("cashback_max_win");
		}

		public void Wedge2iconswin1_BoostMode()
		{
			_wedge2iconswin_1.StateMachine.SendEvent("boost_mode");
		}

		public void Wedge2iconswin1_UltraBoost()
		{
			_wedge2iconswin_1.StateMachine.SendEvent("ultra_boost");
		}

		public void Wedge2iconswin1_CashbackLoseSpins()
		{
			_wedge2iconswin_1.StateMachine.SendEvent("cashback_lose_spins");
		}

		public void Wedge2iconswin1_ExpressLobbyBonus()
		{
			_wedge2iconswin_1.StateMachine.SendEvent("express_lobby_bonus");
		}

		public void Wedge2iconswin1_FriendsGifts()
		{
			_wedge2iconswin_1.StateMachine.SendEvent("friends_gifts");
		}

		public void Wedge2iconswin1_TripleCoinsGift()
		{
			_wedge2iconswin_1.StateMachine.SendEvent("triple_coins_gift");
		}

		public void Wedge2iconswin1_Treats()
		{
			_wedge2iconswin_1.StateMachine.SendEvent("treats");
		}

		public void Wedge2iconswin1_Crowns()
		{
			_wedge2iconswin_1.StateMachine.SendEvent("crowns");
		}

		/// <summary>
		/// "jackpot" is sent to the icon slot _wedge2iconswin_1 as a reward name, just like the
		/// same-named method on the other wedges' icon slots.
		/// </summary>
		public void Wedge2iconswin1_Jackpot()
		{
			_wedge2iconswin_1.StateMachine.SendEvent("jackpot");
		}
	}
}
