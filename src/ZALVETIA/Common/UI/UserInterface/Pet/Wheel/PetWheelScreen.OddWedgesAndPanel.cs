/*
 * Gives the pet wheel screen one public method for each named state of its wheel widgets, and each
 * method hands a fixed event name to that widget's state machine through SendEvent. The widgets
 * covered are the icon slots and jackpot overlays of wedges 5, 7 and 9, the wedge 7 and 9 bodies,
 * the fade layer and sector fade, the arrow, the spin, close and collect buttons, the panel, the
 * reward panel and the reward text. No method takes an argument, returns a value or touches more
 * than one field. Which transition or animation follows, and whether the current state accepts the
 * event, is decided by each widget's state machine. Callers choose the order of calls and name a
 * method instead of spelling an event string.
 */
using ZALVETIA.Common.Platform;
using ZALVETIA.Common.Platform.Audio;
using ZALVETIA.Common.PlayerManagement;
using ZALVETIA.Common.PlayerManagement.Models;
using ZALVETIA.Common.UI.UserInterface.Shop;
using ZALVETIA.Common.UI.UserInterface.Components;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Monosyne;
using Slots.Common.Scene;
using ZALVETIA.Common.Sound;
using Plugin;
using ZALVETIA.Common.UI.UserInterface.Wheel;

namespace ZALVETIA.Common.UI.UserInterface.Pet.Wheel
{
    public partial class PetWheelScreen : PopupV3Layout<Unit>, IWheelScreen
    {
        /// <summary>
        /// Sends "jackpot" to the second icon slot of wedge 5. The jackpot overlay for this slot is
        /// a separate field, driven by Wedge5iconswin2jackpot_Default and _Win, and this method
        /// does not touch it, so a caller that wants both must call both.
        /// </summary>
        public void Wedge5iconswin2_Jackpot()
        {
            // The event is found by its string, so the text must match the event name in the
            // widget's state machine exactly, case and underscores included. The compiler cannot
            // check this, and a typo only shows at run time.
            _wedge5iconswin_2.StateMachine.SendEvent("jackpot");
        }
        /// <summary>
        /// Like every method in this file, this dereferences its field and its StateMachine with no
        /// null check. The widget therefore has to be assigned before the call, or a
        /// NullReferenceException is thrown.
        /// </summary>
        public void Wedge5iconswin2_LobbyBonus()
        {
            _wedge5iconswin_2.StateMachine.SendEvent("lobby_bonus");
        }
        public void Wedge5iconswin2_DoubleXp()
        {
            // double_xp, triple_xp and quad_xp are three separate event names, not one event with
            // a multiplier. Showing three times XP means calling Wedge5iconswin2_TripleXp, which
            // sends "triple_xp".
            _wedge5iconswin_2.StateMachine.SendEvent("double_xp");
        }
        public void Wedge5iconswin2_TripleXp()
        {
            _wedge5iconswin_2.StateMachine.SendEvent("triple_xp");
        }
        public void Wedge5iconswin2_QuadXp()
        {
            _wedge5iconswin_2.StateMachine.SendEvent("quad_xp");
        }
        public void Wedge5iconswin2_Promocode()
        {
            _wedge5iconswin_2.StateMachine.SendEvent("promocode");
        }
        public void Wedge5iconswin2_FreeSpins()
        {
            _wedge5iconswin_2.StateMachine.SendEvent("free_spins");
        }
        /// <summary>
        /// "wash_me" is the last reward name in every per-slot list in this file. A new reward kind
        /// can go anywhere in the list, because only the string sent matters and the order of the
        /// methods does not.
        /// </summary>
        public void Wedge5iconswin2_WashMe()
        {
            _wedge5iconswin_2.StateMachine.SendEvent("wash_me");
        }
        /// <summary>
        /// The jackpot overlay widgets take only two events from this file, "default" and "win".
        /// These two methods are the only ones that drive the overlay for wedge 5 slot 2.
        /// </summary>
        public void Wedge5iconswin2jackpot_Default()
        {
            _wedge5iconswin_2jackpot.StateMachine.SendEvent("default");
        }
        public void Wedge5iconswin2jackpot_Win()
        {
            _wedge5iconswin_2jackpot.StateMachine.SendEvent("win");
        }
        /// <summary>
        /// Sends "static" to the wedge 9 body, which is a different field from its two icon slots
        /// and their jackpot overlays. Fade_Upgrade and Panel_Upgrade send an event with the same
        /// name to other widgets, and each call reaches only its own widget.
        /// </summary>
        public void Wedge9_Static()
        {
            _wedge9.StateMachine.SendEvent("static");
        }
        public void Wedge9_Upgrade()
        {
            _wedge9.StateMachine.SendEvent("upgrade");
        }

        /// <summary>
        /// Slot 1 of wedge 9 takes 21 events here: "default" plus twenty reward names. Slot 2 of
        /// wedge 9, both slots of wedge 7 and the reward panel get the same 21 names in the same
        /// order, so a new reward kind needs a method in each of those groups to keep them in line.
        /// </summary>
        public void Wedge9iconswin1_Default()
        {
            // "default" is just another event name for the state machine. This method does not
            // reset the slot's jackpot overlay or any other widget along with it.
            _wedge9iconswin_1.StateMachine.SendEvent("default");
        }
        /// <summary>
        /// The cashback names are four distinct events: cashback_xl, cashback_leprechaun,
        /// cashback_max_win and cashback_lose_spins. A method exists for each one, so picking the
        /// right one depends on the exact reward kind.
        /// </summary>
        public void Wedge9iconswin1_CashbackXl()
        {
            _wedge9iconswin_1.StateMachine.SendEvent("cashback_xl");
        }
        public void Wedge9iconswin1_Chests()
        {
            _wedge9iconswin_1.StateMachine.SendEvent("chests");
        }
        public void Wedge9iconswin1_CashbackLeprechaun()
        {
            _wedge9iconswin_1.StateMachine.SendEvent("cashback_leprechaun");
        }
        public void Wedge9iconswin1_CashbackMaxWin()
        {
            _wedge9iconswin_1.StateMachine.SendEvent("cashback_max_win");
        }
        /// <summary>
        /// boost_mode and ultra_boost are separate events with separate methods. Neither method
        /// sends the other's event.
        /// </summary>
        public void Wedge9iconswin1_BoostMode()
        {
            _wedge9iconswin_1.StateMachine.SendEvent("boost_mode");
        }
        public void Wedge9iconswin1_UltraBoost()
        {
            _wedge9iconswin_1.StateMachine.SendEvent("ultra_boost");
        }
        public void Wedge9iconswin1_CashbackLoseSpins()
        {
            _wedge9iconswin_1.StateMachine.SendEvent("cashback_lose_spins");
        }
        public void Wedge9iconswin1_ExpressLobbyBonus()
        {
            _wedge9iconswin_1.StateMachine.SendEvent("express_lobby_bonus");
        }
        public void Wedge9iconswin1_FriendsGifts()
        {
            _wedge9iconswin_1.StateMachine.SendEvent("friends_gifts");
        }
        public void Wedge9iconswin1_TripleCoinsGift()
        {
            _wedge9iconswin_1.StateMachine.SendEvent("triple_coins_gift");
        }
        public void Wedge9iconswin1_Treats()
        {
            _wedge9iconswin_1.StateMachine.SendEvent("treats");
        }
        public void Wedge9iconswin1_Crowns()
        {
            _wedge9iconswin_1.StateMachine.SendEvent("crowns");
        }
        /// <summary>
        /// Sending "jackpot" to the icon slot and sending "win" to the slot's jackpot overlay
        /// (Wedge9iconswin1jackpot_Win) are two independent calls on two fields. Calling one does
        /// not trigger the other from this code.
        /// </summary>
        public void Wedge9iconswin1_Jackpot()
        {
            _wedge9iconswin_1.StateMachine.SendEvent("jackpot");
        }
        public void Wedge9iconswin1_LobbyBonus()
        {
            _wedge9iconswin_1.StateMachine.SendEvent("lobby_bonus");
        }
        public void Wedge9iconswin1_DoubleXp()
        {
            _wedge9iconswin_1.StateMachine.SendEvent("double_xp");
        }
        public void Wedge9iconswin1_TripleXp()
        {
            _wedge9iconswin_1.StateMachine.SendEvent("triple_xp");
        }
        public void Wedge9iconswin1_QuadXp()
        {
            _wedge9iconswin_1.StateMachine.SendEvent("quad_xp");
        }
        public void Wedge9iconswin1_Promocode()
        {
            _wedge9iconswin_1.StateMachine.SendEvent("promocode");
        }
        public void Wedge9iconswin1_FreeSpins()
        {
            _wedge9iconswin_1.StateMachine.SendEvent("free_spins");
        }
        public void Wedge9iconswin1_WashMe()
        {
            _wedge9iconswin_1.StateMachine.SendEvent("wash_me");
        }
        /// <summary>
        /// The overlay for wedge 9 slot 1 is its own field. Its events never reach the overlay of
        /// slot 2, which has its own pair of methods below.
        /// </summary>
        public void Wedge9iconswin1jackpot_Default()
        {
            _wedge9iconswin_1jackpot.StateMachine.SendEvent("default");
        }
        public void Wedge9iconswin1jackpot_Win()
        {
            _wedge9iconswin_1jackpot.StateMachine.SendEvent("win");
        }
        
        
        /// <summary>
        /// The slot 2 methods address a field separate from slot 1. For example,
        /// Wedge9iconswin1_Treats followed by Wedge9iconswin2_Crowns sends "treats" to one slot and
        /// "crowns" to the other, and neither call reads or changes the other slot's field.
        /// </summary>
        public void Wedge9iconswin2_Default()
        {
            _wedge9iconswin_2.StateMachine.SendEvent("default");
        }
        public void Wedge9iconswin2_CashbackXl()
        {
            _wedge9iconswin_2.StateMachine.SendEvent("cashback_xl");
        }
        public void Wedge9iconswin2_Chests()
        {
            _wedge9iconswin_2.StateMachine.SendEvent("chests");
        }
        public void Wedge9iconswin2_CashbackLeprechaun()
        {
            _wedge9iconswin_2.StateMachine.SendEvent("cashback_leprechaun");
        }
        public void Wedge9iconswin2_CashbackMaxWin()
        {
            _wedge9iconswin_2.StateMachine.SendEvent("cashback_max_win");
        }
        public void Wedge9iconswin2_BoostMode()
        {
            _wedge9iconswin_2.StateMachine.SendEvent("boost_mode");
        }
        public void Wedge9iconswin2_UltraBoost()
        {
            _wedge9iconswin_2.StateMachine.SendEvent("ultra_boost");
        }
        public void Wedge9iconswin2_CashbackLoseSpins()
        {
            _wedge9iconswin_2.StateMachine.SendEvent("cashback_lose_spins");
        }
        public void Wedge9iconswin2_ExpressLobbyBonus()
        {
            _wedge9iconswin_2.StateMachine.SendEvent("express_lobby_bonus");
        }
        public void Wedge9iconswin2_FriendsGifts()
        {
            _wedge9iconswin_2.StateMachine.SendEvent("friends_gifts");
        }
        public void Wedge9iconswin2_TripleCoinsGift()
        {
            _wedge9iconswin_2.StateMachine.SendEvent("triple_coins_gift");
        }
        public void Wedge9iconswin2_Treats()
        {
            _wedge9iconswin_2.StateMachine.SendEvent("treats");
        }
        public void Wedge9iconswin2_Crowns()
        {
            _wedge9iconswin_2.StateMachine.SendEvent("crowns");
        }
        /// <summary>
        /// Same event name as Wedge9iconswin1_Jackpot, but sent to slot 2's state machine. Using
        /// the wrong slot's method silently drives the other widget.
        /// </summary>
        public void Wedge9iconswin2_Jackpot()
        {
            _wedge9iconswin_2.StateMachine.SendEvent("jackpot");
        }
        public void Wedge9iconswin2_LobbyBonus()
        {
            _wedge9iconswin_2.StateMachine.SendEvent("lobby_bonus");
        }
        public void Wedge9iconswin2_DoubleXp()
        {
            _wedge9iconswin_2.StateMachine.SendEvent("double_xp");
        }
        public void Wedge9iconswin2_TripleXp()
        {
            _wedge9iconswin_2.StateMachine.SendEvent("triple_xp");
        }
        public void Wedge9iconswin2_QuadXp()
        {
            _wedge9iconswin_2.StateMachine.SendEvent("quad_xp");
        }
        public void Wedge9iconswin2_Promocode()
        {
            _wedge9iconswin_2.StateMachine.SendEvent("promocode");
        }
        public void Wedge9iconswin2_FreeSpins()
        {
            _wedge9iconswin_2.StateMachine.SendEvent("free_spins");
        }
        public void Wedge9iconswin2_WashMe()
        {
            _wedge9iconswin_2.StateMachine.SendEvent("wash_me");
        }
        /// <summary>
        /// The jackpot overlay for wedge 9 slot 2 has the same default and win pair as every other
        /// overlay in this file.
        /// </summary>
        public void Wedge9iconswin2jackpot_Default()
        {
            _wedge9iconswin_2jackpot.StateMachine.SendEvent("default");
        }
        public void Wedge9iconswin2jackpot_Win()
        {
            _wedge9iconswin_2jackpot.StateMachine.SendEvent("win");
        }
        
        
        
        /// <summary>
        /// The wedge 7 body has the same static and upgrade pair as wedge 9. The two bodies are
        /// separate fields, so an upgrade shown on both wedges takes two calls.
        /// </summary>
        public void Wedge7_Static()
        {
            _wedge7.StateMachine.SendEvent("static");
        }
        public void Wedge7_Upgrade()
        {
            _wedge7.StateMachine.SendEvent("upgrade");
        }

        /// <summary>
        /// The wedge 7 slot methods mirror the wedge 9 ones name for name, with only the field
        /// changed. A reward on wedge 7 slot 1, such as free spins, maps to
        /// Wedge7iconswin1_FreeSpins, which sends "free_spins".
        /// </summary>
        public void Wedge7iconswin1_Default()
        {
            _wedge7iconswin_1.StateMachine.SendEvent("default");
        }
        public void Wedge7iconswin1_CashbackXl()
        {
            _wedge7iconswin_1.StateMachine.SendEvent("cashback_xl");
        }
        public void Wedge7iconswin1_Chests()
        {
            _wedge7iconswin_1.StateMachine.SendEvent("chests");
        }
        public void Wedge7iconswin1_CashbackLeprechaun()
        {
            _wedge7iconswin_1.StateMachine.SendEvent("cashback_leprechaun");
        }
        public void Wedge7iconswin1_CashbackMaxWin()
        {
            _wedge7iconswin_1.StateMachine.SendEvent("cashback_max_win");
        }
        public void Wedge7iconswin1_BoostMode()
        {
            _wedge7iconswin_1.StateMachine.SendEvent("boost_mode");
        }
        public void Wedge7iconswin1_UltraBoost()
        {
            _wedge7iconswin_1.StateMachine.SendEvent("ultra_boost");
        }
        public void Wedge7iconswin1_CashbackLoseSpins()
        {
            _wedge7iconswin_1.StateMachine.SendEvent("cashback_lose_spins");
        }
        public void Wedge7iconswin1_ExpressLobbyBonus()
        {
            _wedge7iconswin_1.StateMachine.SendEvent("express_lobby_bonus");
        }
        public void Wedge7iconswin1_FriendsGifts()
        {
            _wedge7iconswin_1.StateMachine.SendEvent("friends_gifts");
        }
        public void Wedge7iconswin1_TripleCoinsGift()
        {
            _wedge7iconswin_1.StateMachine.SendEvent("triple_coins_gift");
        }
        public void Wedge7iconswin1_Treats()
        {
            _wedge7iconswin_1.StateMachine.SendEvent("treats");
        }
        public void Wedge7iconswin1_Crowns()
        {
            _wedge7iconswin_1.StateMachine.SendEvent("crowns");
        }
        public void Wedge7iconswin1_Jackpot()
        {
            _wedge7iconswin_1.StateMachine.SendEvent("jackpot");
        }
        public void Wedge7iconswin1_LobbyBonus()
        {
            _wedge7iconswin_1.StateMachine.SendEvent("lobby_bonus");
        }
        public void Wedge7iconswin1_DoubleXp()
        {
            _wedge7iconswin_1.StateMachine.SendEvent("double_xp");
        }
        public void Wedge7iconswin1_TripleXp()
        {
            _wedge7iconswin_1.StateMachine.SendEvent("triple_xp");
        }
        public void Wedge7iconswin1_QuadXp()
        {
            _wedge7iconswin_1.StateMachine.SendEvent("quad_xp");
        }
        public void Wedge7iconswin1_Promocode()
        {
            _wedge7iconswin_1.StateMachine.SendEvent("promocode");
        }
        public void Wedge7iconswin1_FreeSpins()
        {
            _wedge7iconswin_1.StateMachine.SendEvent("free_spins");
        }
        public void Wedge7iconswin1_WashMe()
        {
            _wedge7iconswin_1.StateMachine.SendEvent("wash_me");
        }
        /// <summary>
        /// The overlay for wedge 7 slot 1 takes default and win like the overlays of wedges 5 and
        /// 9.
        /// </summary>
        public void Wedge7iconswin1jackpot_Default()
        {
            _wedge7iconswin_1jackpot.StateMachine.SendEvent("default");
        }
        public void Wedge7iconswin1jackpot_Win()
        {
            _wedge7iconswin_1jackpot.StateMachine.SendEvent("win");
        }
        
        
        /// <summary>
        /// Slot 2 of wedge 7 takes the same 21 events as slot 1. The field here is
        /// _wedge7iconswin_2, so slot 1 is never driven by these methods.
        /// </summary>
        public void Wedge7iconswin2_Default()
        {
            _wedge7iconswin_2.StateMachine.SendEvent("default");
        }
        public void Wedge7iconswin2_CashbackXl()
        {
            _wedge7iconswin_2.StateMachine.SendEvent("cashback_xl");
        }
        public void Wedge7iconswin2_Chests()
        {
            _wedge7iconswin_2.StateMachine.SendEvent("chests");
        }
        public void Wedge7iconswin2_CashbackLeprechaun()
        {
            _wedge7iconswin_2.StateMachine.SendEvent("cashback_leprechaun");
        }
        public void Wedge7iconswin2_CashbackMaxWin()
        {
            _wedge7iconswin_2.StateMachine.SendEvent("cashback_max_win");
        }
        public void Wedge7iconswin2_BoostMode()
        {
            _wedge7iconswin_2.StateMachine.SendEvent("boost_mode");
        }
        public void Wedge7iconswin2_UltraBoost()
        {
            _wedge7iconswin_2.StateMachine.SendEvent("ultra_boost");
        }
        public void Wedge7iconswin2_CashbackLoseSpins()
        {
            _wedge7iconswin_2.StateMachine.SendEvent("cashback_lose_spins");
        }
        public void Wedge7iconswin2_ExpressLobbyBonus()
        {
            _wedge7iconswin_2.StateMachine.SendEvent("express_lobby_bonus");
        }
        public void Wedge7iconswin2_FriendsGifts()
        {
            _wedge7iconswin_2.StateMachine.SendEvent("friends_gifts");
        }
        public void Wedge7iconswin2_TripleCoinsGift()
        {
            _wedge7iconswin_2.StateMachine.SendEvent("triple_coins_gift");
        }
        public void Wedge7iconswin2_Treats()
        {
            _wedge7iconswin_2.StateMachine.SendEvent("treats");
        }
        public void Wedge7iconswin2_Crowns()
        {
            _wedge7iconswin_2.StateMachine.SendEvent("crowns");
        }
        public void Wedge7iconswin2_Jackpot()
        {
            _wedge7iconswin_2.StateMachine.SendEvent("jackpot");
        }
        public void Wedge7iconswin2_LobbyBonus()
        {
            _wedge7iconswin_2.StateMachine.SendEvent("lobby_bonus");
        }
        public void Wedge7iconswin2_DoubleXp()
        {
            _wedge7iconswin_2.StateMachine.SendEvent("double_xp");
        }
        public void Wedge7iconswin2_TripleXp()
        {
            _wedge7iconswin_2.StateMachine.SendEvent("triple_xp");
        }
        public void Wedge7iconswin2_QuadXp()
        {
            _wedge7iconswin_2.StateMachine.SendEvent("quad_xp");
        }
        public void Wedge7iconswin2_Promocode()
        {
            _wedge7iconswin_2.StateMachine.SendEvent("promocode");
        }
        public void Wedge7iconswin2_FreeSpins()
        {
            _wedge7iconswin_2.StateMachine.SendEvent("free_spins");
        }
        public void Wedge7iconswin2_WashMe()
        {
            _wedge7iconswin_2.StateMachine.SendEvent("wash_me");
        }
        /// <summary>
        /// This is the last jackpot overlay pair in the file. Wedges 5, 7 and 9 slots each have
        /// one, and all share the default and win names.
        /// </summary>
        public void Wedge7iconswin2jackpot_Default()
        {
            _wedge7iconswin_2jackpot.StateMachine.SendEvent("default");
        }
        public void Wedge7iconswin2jackpot_Win()
        {
            _wedge7iconswin_2jackpot.StateMachine.SendEvent("win");
        }
        /// <summary>
        /// The fade layer takes four events here: default, show, hide and upgrade. It is a separate
        /// field from _fade_sectors, so showing the fade does not choose a sector.
        /// </summary>
        public void Fade_Default()
        {
            _fade.StateMachine.SendEvent("default");
        }
        public void Fade_Show()
        {
            _fade.StateMachine.SendEvent("show");
        }
        public void Fade_Hide()
        {
            _fade.StateMachine.SendEvent("hide");
        }
        public void Fade_Upgrade()
        {
            _fade.StateMachine.SendEvent("upgrade");
        }
        /// <summary>
        /// The sector fade takes one event per index from 1 to 10, written without padding, for
        /// example "wedge1" and "wedge10". To target index n a caller picks FadeSectors_Wedge{n};
        /// index 7, for instance, sends "wedge7". No method exists for 0 or for values above 10.
        /// </summary>
        public void FadeSectors_Wedge1()
        {
            _fade_sectors.StateMachine.SendEvent("wedge1");
        }
        public void FadeSectors_Wedge2()
        {
            _fade_sectors.StateMachine.SendEvent("wedge2");
        }
        public void FadeSectors_Wedge3()
        {
            _fade_sectors.StateMachine.SendEvent("wedge3");
        }
        public void FadeSectors_Wedge4()
        {
            _fade_sectors.StateMachine.SendEvent("wedge4");
        }
        public void FadeSectors_Wedge5()
        {
            _fade_sectors.StateMachine.SendEvent("wedge5");
        }
        public void FadeSectors_Wedge6()
        {
            _fade_sectors.StateMachine.SendEvent("wedge6");
        }
        public void FadeSectors_Wedge7()
        {
            _fade_sectors.StateMachine.SendEvent("wedge7");
        }
        public void FadeSectors_Wedge8()
        {
            _fade_sectors.StateMachine.SendEvent("wedge8");
        }
        public void FadeSectors_Wedge9()
        {
            _fade_sectors.StateMachine.SendEvent("wedge9");
        }
        /// <summary>
        /// "wedge10" has two digits. A caller that builds the index from a number must not assume
        /// single-digit names.
        /// </summary>
        public void FadeSectors_Wedge10()
        {
            _fade_sectors.StateMachine.SendEvent("wedge10");
        }
        /// <summary>
        /// The arrow takes static, highSpeed, middleSpeed and finish. Its two speed names are
        /// camelCase, unlike the snake_case names on the other widgets here, so copy the existing
        /// spelling exactly when adding an arrow event.
        /// </summary>
        public void Arrow_Static()
        {
            _arrow.StateMachine.SendEvent("static");
        }
        /// <summary>
        /// Sends "highSpeed" only. Moving from one speed to the other is a separate call to
        /// Arrow_MiddleSpeed, and this file does not chain them.
        /// </summary>
        public void Arrow_HighSpeed()
        {
            _arrow.StateMachine.SendEvent("highSpeed");
        }
        public void Arrow_MiddleSpeed()
        {
            _arrow.StateMachine.SendEvent("middleSpeed");
        }
        public void Arrow_Finish()
        {
            _arrow.StateMachine.SendEvent("finish");
        }
        /// <summary>
        /// The spin button takes "up" and "disable" here. No other event is sent to it from this
        /// file.
        /// </summary>
        public void SpinBtn_Up()
        {
            _spinBtn.StateMachine.SendEvent("up");
        }
        public void SpinBtn_Disable()
        {
            _spinBtn.StateMachine.SendEvent("disable");
        }
        /// <summary>
        /// The close button uses the same two event names as the spin button but has its own field.
        /// Disabling one leaves the other untouched.
        /// </summary>
        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent("up");
        }
        public void CloseBtn_Disable()
        {
            _closeBtn.StateMachine.SendEvent("disable");
        }
        /// <summary>
        /// The panel takes nine events: default, show, hide, upgrade, jackpot, hide_jackpot, lower,
        /// lower_hide and show_restart. The compound names are snake_case strings and must be sent
        /// exactly as written.
        /// </summary>
        public void Panel_Default()
        {
            _panel.StateMachine.SendEvent("default");
        }
        public void Panel_Show()
        {
            _panel.StateMachine.SendEvent("show");
        }
        public void Panel_Hide()
        {
            _panel.StateMachine.SendEvent("hide");
        }
        public void Panel_Upgrade()
        {
            _panel.StateMachine.SendEvent("upgrade");
        }
        /// <summary>
        /// Panel_Jackpot and Panel_HideJackpot send two different events, "jackpot" and
        /// "hide_jackpot". The panel's "jackpot" event is separate from the slot and reward-panel
        /// events of the same name.
        /// </summary>
        public void Panel_Jackpot()
        {
            _panel.StateMachine.SendEvent("jackpot");
        }
        public void Panel_HideJackpot()
        {
            _panel.StateMachine.SendEvent("hide_jackpot");
        }
        /// <summary>
        /// "lower" and "lower_hide" are separate events, so lowering and hiding from the lowered
        /// position are two distinct calls.
        /// </summary>
        public void Panel_Lower()
        {
            _panel.StateMachine.SendEvent("lower");
        }
        public void Panel_LowerHide()
        {
            _panel.StateMachine.SendEvent("lower_hide");
        }
        public void Panel_ShowRestart()
        {
            _panel.StateMachine.SendEvent("show_restart");
        }
        /// <summary>
        /// The collect button takes only "up" from this file. Unlike the spin and close buttons, it
        /// has no "disable" method here.
        /// </summary>
        public void CollectButton_Up()
        {
            _collectButton.StateMachine.SendEvent("up");
        }
        /// <summary>
        /// The reward panel takes the same 21 names as the wedge icon slots. A reward shown on a
        /// slot can be mirrored on the panel by calling the RewardPanel_ method with the matching
        /// suffix, for example Wedge9iconswin1_Chests and RewardPanel_Chests both send "chests".
        /// </summary>
        public void RewardPanel_Default()
        {
            _rewardPanel.StateMachine.SendEvent("default");
        }
        public void RewardPanel_CashbackXl()
        {
            _rewardPanel.StateMachine.SendEvent("cashback_xl");
        }
        public void RewardPanel_Chests()
        {
            _rewardPanel.StateMachine.SendEvent("chests");
        }
        public void RewardPanel_CashbackLeprechaun()
        {
            _rewardPanel.StateMachine.SendEvent("cashback_leprechaun");
        }
        public void RewardPanel_CashbackMaxWin()
        {
            _rewardPanel.StateMachine.SendEvent("cashback_max_win");
        }
        public void RewardPanel_BoostMode()
        {
            _rewardPanel.StateMachine.SendEvent("boost_mode");
        }
        public void RewardPanel_UltraBoost()
        {
            _rewardPanel.StateMachine.SendEvent("ultra_boost");
        }
        public void RewardPanel_CashbackLoseSpins()
        {
            _rewardPanel.StateMachine.SendEvent("cashback_lose_spins");
        }
        public void RewardPanel_ExpressLobbyBonus()
        {
            _rewardPanel.StateMachine.SendEvent("express_lobby_bonus");
        }
        public void RewardPanel_FriendsGifts()
        {
            _rewardPanel.StateMachine.SendEvent("friends_gifts");
        }
        public void RewardPanel_TripleCoinsGift()
        {
            _rewardPanel.StateMachine.SendEvent("triple_coins_gift");
        }
        public void RewardPanel_Treats()
        {
            _rewardPanel.StateMachine.SendEvent("treats");
        }
        public void RewardPanel_Crowns()
        {
            _rewardPanel.StateMachine.SendEvent("crowns");
        }
        /// <summary>
        /// The reward panel's "jackpot" goes to _rewardPanel only. It does not drive _panel or any
        /// jackpot overlay.
        /// </summary>
        public void RewardPanel_Jackpot()
        {
            _rewardPanel.StateMachine.SendEvent("jackpot");
        }
        public void RewardPanel_LobbyBonus()
        {
            _rewardPanel.StateMachine.SendEvent("lobby_bonus");
        }
        public void RewardPanel_DoubleXp()
        {
            _rewardPanel.StateMachine.SendEvent("double_xp");
        }
        public void RewardPanel_TripleXp()
        {
            _rewardPanel.StateMachine.SendEvent("triple_xp");
        }
        public void RewardPanel_QuadXp()
        {
            _rewardPanel.StateMachine.SendEvent("quad_xp");
        }
        public void RewardPanel_Promocode()
        {
            _rewardPanel.StateMachine.SendEvent("promocode");
        }
        public void RewardPanel_FreeSpins()
        {
            _rewardPanel.StateMachine.SendEvent("free_spins");
        }
        public void RewardPanel_WashMe()
        {
            _rewardPanel.StateMachine.SendEvent("wash_me");
        }
        /// <summary>
        /// The reward text takes 15 events, not 21. It adds "crafting", which no other widget here
        /// receives, and it has no method for express_lobby_bonus, double_xp, triple_xp, quad_xp,
        /// promocode, free_spins or wash_me. A caller mirroring a RewardPanel_ call onto the text
        /// finds no match for those seven.
        /// </summary>
        public void Rewardtxt_Default()
        {
            _rewardtxt.StateMachine.SendEvent("default");
        }
        public void Rewardtxt_CashbackXl()
        {
            _rewardtxt.StateMachine.SendEvent("cashback_xl");
        }
        public void Rewardtxt_Chests()
        {
            _rewardtxt.StateMachine.SendEvent("chests");
        }
        /// <summary>
        /// "crafting" exists only for the reward text in this file. No icon slot or reward panel
        /// method sends it.
        /// </summary>
        public void Rewardtxt_Crafting()
        {
            _rewardtxt.StateMachine.SendEvent("crafting");
        }
        public void Rewardtxt_CashbackLeprechaun()
        {
            _rewardtxt.StateMachine.SendEvent("cashback_leprechaun");
        }
        public void Rewardtxt_CashbackMaxWin()
        {
            _rewardtxt.StateMachine.SendEvent("cashback_max_win");
        }
        public void Rewardtxt_BoostMode()
        {
            _rewardtxt.StateMachine.SendEvent("boost_mode");
        }
        public void Rewardtxt_UltraBoost()
        {
            _rewardtxt.StateMachine.SendEvent("ultra_boost");
        }
        public void Rewardtxt_CashbackLoseSpins()
        {
            _rewardtxt.StateMachine.SendEvent("cashback_lose_spins");
        }
        /// <summary>
        /// lobby_bonus comes earlier in this list than in the other groups. The method order has no
        /// effect, because each method only sends its own string.
        /// </summary>
        public void Rewardtxt_LobbyBonus()
        {
            _rewardtxt.StateMachine.SendEvent("lobby_bonus");
        }
        public void Rewardtxt_FriendsGifts()
        {
            _rewardtxt.StateMachine.SendEvent("friends_gifts");
        }
        public void Rewardtxt_TripleCoinsGift()
        {
            _rewardtxt.StateMachine.SendEvent("triple_coins_gift");
        }
        public void Rewardtxt_Treats()
        {
            _rewardtxt.StateMachine.SendEvent("treats");
        }
        public void Rewardtxt_Crowns()
        {
            _rewardtxt.StateMachine.SendEvent("crowns");
        }
        /// <summary>
        /// The last method in the file sends "jackpot" to the reward text. This widget's state
        /// machine is separate from the panel, reward panel and slots that receive an event of the
        /// same name.
        /// </summary>
        public void Rewardtxt_Jackpot()
        {
            _rewardtxt.StateMachine.SendEvent("jackpot");
        }
    }
}
