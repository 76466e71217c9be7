/*
 * Gives named methods to a set of fixed event strings. Every method reads the StateMachine of one
 * field and calls SendEvent on it with a single literal, taking no arguments and returning
 * nothing. The methods are grouped by field. Each one touches only its own field, so the methods
 * share nothing with each other except those fields' state machines. No method here calls or
 * orders another, and whatever sequence of events a caller makes is passed through one event per
 * call. Control and data both flow one way, from the caller into a state machine, and nothing
 * comes back.
 */
namespace ZALVETIA.Common.UI.UserInterface.SuperBonus
{
    using ZALVETIA.Common.UI.GoldenwheelBonus;
    using ZALVETIA.Common.UI.UserInterface.Popups;
    using ZALVETIA.Common.UI.UserInterface.Popups.Actions;
    using ZALVETIA.Common.UI.UserInterface.UIControls;
    using Monosyne;
    using Monosyne.Fsm;
    using Monosyne.Scene.V3;
    using Slots.Common.Scene.Resources;
    using Slots.Common.StagesBase;

    public partial class SuperBonusScreen : PopupV3Layout<Unit>, ISuperBonusScreen
    {
        #region Fsm machine functions

        /// <summary>
        /// Each of these three sends one event to _bgTypeStates. The event text is a literal and is
        /// not built from the method name: BgTypeStates_GoldenBGrecovery sends "goldenBGrecovery"
        /// with a lower-case r, while BgTypeStates_GoldenBGOutro sends "goldenBGOutro" with a
        /// capital O. Renaming a method leaves the event unchanged; only editing the string changes
        /// what the state machine receives.
        /// </summary>
        public void BgTypeStates_GoldenBGOutro() { _bgTypeStates.StateMachine.SendEvent("goldenBGOutro"); }
        public void BgTypeStates_GoldenBGrecovery() { _bgTypeStates.StateMachine.SendEvent("goldenBGrecovery"); }
        /// <summary>
        /// Neither the field nor the event name is checked here. The call goes straight through to
        /// SendEvent, so whatever SendEvent does with a given string is what the caller gets.
        /// </summary>
        public void BgTypeStates_OnlyGoldenBG() { _bgTypeStates.StateMachine.SendEvent("onlyGoldenBG"); }

        /// <summary>
        /// _tableBGStates gets four events in two pairs, an intro and an outro each, marked SB and
        /// GW in both the method names and the strings. Each call sends exactly one event, so going
        /// from one pair's outro to the other pair's intro takes two calls, made in the order the
        /// caller needs.
        /// </summary>
        public void TableBGStates_IntroSB() { _tableBGStates.StateMachine.SendEvent("introSB"); }
        public void TableBGStates_OutroSB() { _tableBGStates.StateMachine.SendEvent("outroSB"); }
        public void TableBGStates_IntroGW() { _tableBGStates.StateMachine.SendEvent("introGW"); }
        /// <summary>
        /// "outroGW" and "outroSB" differ only in their last two letters. Picking the wrong method
        /// sends the other pair's outro, and the compiler cannot tell them apart, because both are
        /// plain strings.
        /// </summary>
        public void TableBGStates_OutroGW() { _tableBGStates.StateMachine.SendEvent("outroGW"); }

        /// <summary>
        /// The light-show wrappers send snake_case events, unlike the camelCase used for
        /// _bgTypeStates and _dice1, so no single rule turns a method name into its event. For
        /// example, splitting TableLightShow_DelayLightsOnATable at each capital and lower-casing
        /// the parts gives "delay_lights_on_a_table", which matches. The same rule on
        /// BgTypeStates_OnlyGoldenBG would give "only_golden_b_g", not the "onlyGoldenBG" that is
        /// actually sent.
        /// </summary>
        public void TableLightShow_LightsOff() { _table_light_show.StateMachine.SendEvent("lights_off"); }
        public void TableLightShow_LightsOnATable() { _table_light_show.StateMachine.SendEvent("lights_on_a_table"); }
        /// <summary>
        /// "stars_on_a_table" and "lights_on_a_table" are separate events. Sending one does not
        /// also send the other; a caller wanting both makes two calls.
        /// </summary>
        public void TableLightShow_StarsOnATable() { _table_light_show.StateMachine.SendEvent("stars_on_a_table"); }
        /// <summary>
        /// The delay variant is a separate string from the plain "lights_on_a_table"; the two are
        /// told apart only by the "delay_" prefix. Neither method takes a time value, so any delay
        /// length is not set by this code.
        /// </summary>
        public void TableLightShow_DelayLightsOnATable() { _table_light_show.StateMachine.SendEvent("delay_lights_on_a_table"); }

        /// <summary>
        /// These send the same four strings as the _table_light_show group, word for word, but to
        /// _gold_table_light_show. A change to one group's strings does not carry over to the
        /// other; keeping both in step is done by hand.
        /// </summary>
        public void GoldTableLightShow_LightsOff() { _gold_table_light_show.StateMachine.SendEvent("lights_off"); }
        public void GoldTableLightShow_LightsOnATable() { _gold_table_light_show.StateMachine.SendEvent("lights_on_a_table"); }
        /// <summary>
        /// Calling this method reaches only the gold field. Lighting stars on both tables takes
        /// GoldTableLightShow_StarsOnATable and TableLightShow_StarsOnATable as two calls.
        /// </summary>
        public void GoldTableLightShow_StarsOnATable() { _gold_table_light_show.StateMachine.SendEvent("stars_on_a_table"); }
        public void GoldTableLightShow_DelayLightsOnATable() { _gold_table_light_show.StateMachine.SendEvent("delay_lights_on_a_table"); }

        /// <summary>
        /// _wheelAnimStates takes six events. "outro" and "outroFinal" are distinct strings, so
        /// WheelAnimStates_Outro never sends "outroFinal", and the reverse holds too.
        /// </summary>
        public void WheelAnimStates_Hide() { _wheelAnimStates.StateMachine.SendEvent("hide"); }
        public void WheelAnimStates_Intro() { _wheelAnimStates.StateMachine.SendEvent("intro"); }
        public void WheelAnimStates_Static() { _wheelAnimStates.StateMachine.SendEvent("static"); }
        public void WheelAnimStates_Outro() { _wheelAnimStates.StateMachine.SendEvent("outro"); }
        /// <summary>
        /// Like the others, Move and Static add no waiting of their own and return after one
        /// SendEvent call. Any timing between events lies with SendEvent or the state machine, not
        /// with these methods.
        /// </summary>
        public void WheelAnimStates_Move() { _wheelAnimStates.StateMachine.SendEvent("move"); }
        public void WheelAnimStates_OutroFinal() { _wheelAnimStates.StateMachine.SendEvent("outroFinal"); }

        /// <summary>
        /// Twelve sectors, numbered 0 to 11, each have their own field from _bigCircleBgSector0 to
        /// _bigCircleBgSector11 and the same three events: "default", "show" and "gold". A caller
        /// picking a sector by number chooses among these methods by name. For example, sector 5's
        /// gold state is BigCircleBgSector5_Gold, which reaches _bigCircleBgSector5 only.
        /// </summary>
        public void BigCircleBgSector0_Default() { _bigCircleBgSector0.StateMachine.SendEvent("default"); }
        public void BigCircleBgSector0_Show() { _bigCircleBgSector0.StateMachine.SendEvent("show"); }
        public void BigCircleBgSector0_Gold() { _bigCircleBgSector0.StateMachine.SendEvent("gold"); }

        public void BigCircleBgSector1_Default() { _bigCircleBgSector1.StateMachine.SendEvent("default"); }
        public void BigCircleBgSector1_Show() { _bigCircleBgSector1.StateMachine.SendEvent("show"); }
        public void BigCircleBgSector1_Gold() { _bigCircleBgSector1.StateMachine.SendEvent("gold"); }

        public void BigCircleBgSector2_Default() { _bigCircleBgSector2.StateMachine.SendEvent("default"); }
        public void BigCircleBgSector2_Show() { _bigCircleBgSector2.StateMachine.SendEvent("show"); }
        public void BigCircleBgSector2_Gold() { _bigCircleBgSector2.StateMachine.SendEvent("gold"); }

        /// <summary>
        /// Sector 3's methods, like every sector's, change just that sector's field. Setting all
        /// twelve sectors to "default" takes twelve separate calls, one per field.
        /// </summary>
        public void BigCircleBgSector3_Default() { _bigCircleBgSector3.StateMachine.SendEvent("default"); }
        public void BigCircleBgSector3_Show() { _bigCircleBgSector3.StateMachine.SendEvent("show"); }
        public void BigCircleBgSector3_Gold() { _bigCircleBgSector3.StateMachine.SendEvent("gold"); }

        public void BigCircleBgSector4_Default() { _bigCircleBgSector4.StateMachine.SendEvent("default"); }
        public void BigCircleBgSector4_Show() { _bigCircleBgSector4.StateMachine.SendEvent("show"); }
        public void BigCircleBgSector4_Gold() { _bigCircleBgSector4.StateMachine.SendEvent("gold"); }

        public void BigCircleBgSector5_Default() { _bigCircleBgSector5.StateMachine.SendEvent("default"); }
        public void BigCircleBgSector5_Show() { _bigCircleBgSector5.StateMachine.SendEvent("show"); }
        public void BigCircleBgSector5_Gold() { _bigCircleBgSector5.StateMachine.SendEvent("gold"); }

        /// <summary>
        /// The strings are identical across sectors. What makes sector 6 differ from sector 7 is
        /// only the field the event is sent to, never the event text.
        /// </summary>
        public void BigCircleBgSector6_Default() { _bigCircleBgSector6.StateMachine.SendEvent("default"); }
        public void BigCircleBgSector6_Show() { _bigCircleBgSector6.StateMachine.SendEvent("show"); }
        public void BigCircleBgSector6_Gold() { _bigCircleBgSector6.StateMachine.SendEvent("gold"); }

        public void BigCircleBgSector7_Default() { _bigCircleBgSector7.StateMachine.SendEvent("default"); }
        public void BigCircleBgSector7_Show() { _bigCircleBgSector7.StateMachine.SendEvent("show"); }
        public void BigCircleBgSector7_Gold() { _bigCircleBgSector7.StateMachine.SendEvent("gold"); }

        public void BigCircleBgSector8_Default() { _bigCircleBgSector8.StateMachine.SendEvent("default"); }
        public void BigCircleBgSector8_Show() { _bigCircleBgSector8.StateMachine.SendEvent("show"); }
        public void BigCircleBgSector8_Gold() { _bigCircleBgSector8.StateMachine.SendEvent("gold"); }

        public void BigCircleBgSector9_Default() { _bigCircleBgSector9.StateMachine.SendEvent("default"); }
        public void BigCircleBgSector9_Show() { _bigCircleBgSector9.StateMachine.SendEvent("show"); }
        public void BigCircleBgSector9_Gold() { _bigCircleBgSector9.StateMachine.SendEvent("gold"); }

        public void BigCircleBgSector10_Default() { _bigCircleBgSector10.StateMachine.SendEvent("default"); }
        public void BigCircleBgSector10_Show() { _bigCircleBgSector10.StateMachine.SendEvent("show"); }
        public void BigCircleBgSector10_Gold() { _bigCircleBgSector10.StateMachine.SendEvent("gold"); }

        /// <summary>
        /// Sector 11 ends this zero-based run. The _anim_sectors fields below count from 1 to 12
        /// instead, so a caller walking both runs in step adds 1 to the BigCircle index: index 0
        /// pairs with AnimSectors1, and index 11 with AnimSectors12.
        /// </summary>
        public void BigCircleBgSector11_Default() { _bigCircleBgSector11.StateMachine.SendEvent("default"); }
        public void BigCircleBgSector11_Show() { _bigCircleBgSector11.StateMachine.SendEvent("show"); }
        public void BigCircleBgSector11_Gold() { _bigCircleBgSector11.StateMachine.SendEvent("gold"); }

        /// <summary>
        /// _anim_sectors_1 to _anim_sectors_12 each take the same eight events. "show", "show_new"
        /// and "show_new_2" are three separate strings, each with a hide string ending in the same
        /// suffix. The remaining two are "default" and "tier_color".
        /// </summary>
        public void AnimSectors1_Default() { _anim_sectors_1.StateMachine.SendEvent("default"); }
        public void AnimSectors1_Show() { _anim_sectors_1.StateMachine.SendEvent("show"); }
        public void AnimSectors1_Hide() { _anim_sectors_1.StateMachine.SendEvent("hide"); }
        public void AnimSectors1_ShowNew() { _anim_sectors_1.StateMachine.SendEvent("show_new"); }
        public void AnimSectors1_HideNew() { _anim_sectors_1.StateMachine.SendEvent("hide_new"); }
        public void AnimSectors1_ShowNew2() { _anim_sectors_1.StateMachine.SendEvent("show_new_2"); }
        public void AnimSectors1_HideNew2() { _anim_sectors_1.StateMachine.SendEvent("hide_new_2"); }
        /// <summary>
        /// TierColor takes no colour or tier argument. The only input the state machine gets is the
        /// event name "tier_color", so any choice of colour is not made by this method.
        /// </summary>
        public void AnimSectors1_TierColor() { _anim_sectors_1.StateMachine.SendEvent("tier_color"); }

        public void AnimSectors2_Default() { _anim_sectors_2.StateMachine.SendEvent("default"); }
        public void AnimSectors2_Show() { _anim_sectors_2.StateMachine.SendEvent("show"); }
        public void AnimSectors2_Hide() { _anim_sectors_2.StateMachine.SendEvent("hide"); }
        public void AnimSectors2_ShowNew() { _anim_sectors_2.StateMachine.SendEvent("show_new"); }
        public void AnimSectors2_HideNew() { _anim_sectors_2.StateMachine.SendEvent("hide_new"); }
        public void AnimSectors2_ShowNew2() { _anim_sectors_2.StateMachine.SendEvent("show_new_2"); }
        public void AnimSectors2_HideNew2() { _anim_sectors_2.StateMachine.SendEvent("hide_new_2"); }
        public void AnimSectors2_TierColor() { _anim_sectors_2.StateMachine.SendEvent("tier_color"); }

        /// <summary>
        /// Every AnimSectors group repeats the first one's eight strings exactly. For example,
        /// AnimSectors3_HideNew2 sends "hide_new_2" to _anim_sectors_3 and to no other field.
        /// </summary>
        public void AnimSectors3_Default() { _anim_sectors_3.StateMachine.SendEvent("default"); }
        public void AnimSectors3_Show() { _anim_sectors_3.StateMachine.SendEvent("show"); }
        public void AnimSectors3_Hide() { _anim_sectors_3.StateMachine.SendEvent("hide"); }
        public void AnimSectors3_ShowNew() { _anim_sectors_3.StateMachine.SendEvent("show_new"); }
        public void AnimSectors3_HideNew() { _anim_sectors_3.StateMachine.SendEvent("hide_new"); }
        public void AnimSectors3_ShowNew2() { _anim_sectors_3.StateMachine.SendEvent("show_new_2"); }
        public void AnimSectors3_HideNew2() { _anim_sectors_3.StateMachine.SendEvent("hide_new_2"); }
        public void AnimSectors3_TierColor() { _anim_sectors_3.StateMachine.SendEvent("tier_color"); }

        public void AnimSectors4_Default() { _anim_sectors_4.StateMachine.SendEvent("default"); }
        public void AnimSectors4_Show() { _anim_sectors_4.StateMachine.SendEvent("show"); }
        public void AnimSectors4_Hide() { _anim_sectors_4.StateMachine.SendEvent("hide"); }
        public void AnimSectors4_ShowNew() { _anim_sectors_4.StateMachine.SendEvent("show_new"); }
        public void AnimSectors4_HideNew() { _anim_sectors_4.StateMachine.SendEvent("hide_new"); }
        public void AnimSectors4_ShowNew2() { _anim_sectors_4.StateMachine.SendEvent("show_new_2"); }
        public void AnimSectors4_HideNew2() { _anim_sectors_4.StateMachine.SendEvent("hide_new_2"); }
        public void AnimSectors4_TierColor() { _anim_sectors_4.StateMachine.SendEvent("tier_color"); }

        public void AnimSectors5_Default() { _anim_sectors_5.StateMachine.SendEvent("default"); }
        public void AnimSectors5_Show() { _anim_sectors_5.StateMachine.SendEvent("show"); }
        public void AnimSectors5_Hide() { _anim_sectors_5.StateMachine.SendEvent("hide"); }
        public void AnimSectors5_ShowNew() { _anim_sectors_5.StateMachine.SendEvent("show_new"); }
        public void AnimSectors5_HideNew() { _anim_sectors_5.StateMachine.SendEvent("hide_new"); }
        public void AnimSectors5_ShowNew2() { _anim_sectors_5.StateMachine.SendEvent("show_new_2"); }
        public void AnimSectors5_HideNew2() { _anim_sectors_5.StateMachine.SendEvent("hide_new_2"); }
        public void AnimSectors5_TierColor() { _anim_sectors_5.StateMachine.SendEvent("tier_color"); }

        public void AnimSectors6_Default() { _anim_sectors_6.StateMachine.SendEvent("default"); }
        public void AnimSectors6_Show() { _anim_sectors_6.StateMachine.SendEvent("show"); }
        public void AnimSectors6_Hide() { _anim_sectors_6.StateMachine.SendEvent("hide"); }
        public void AnimSectors6_ShowNew() { _anim_sectors_6.StateMachine.SendEvent("show_new"); }
        public void AnimSectors6_HideNew() { _anim_sectors_6.StateMachine.SendEvent("hide_new"); }
        public void AnimSectors6_ShowNew2() { _anim_sectors_6.StateMachine.SendEvent("show_new_2"); }
        public void AnimSectors6_HideNew2() { _anim_sectors_6.StateMachine.SendEvent("hide_new_2"); }
        public void AnimSectors6_TierColor() { _anim_sectors_6.StateMachine.SendEvent("tier_color"); }

        /// <summary>
        /// Show and hide are separate calls here. AnimSectors7_ShowNew does not send "hide_new" to
        /// any other sector first, so clearing other sectors is left to the caller.
        /// </summary>
        public void AnimSectors7_Default() { _anim_sectors_7.StateMachine.SendEvent("default"); }
        public void AnimSectors7_Show() { _anim_sectors_7.StateMachine.SendEvent("show"); }
        public void AnimSectors7_Hide() { _anim_sectors_7.StateMachine.SendEvent("hide"); }
        public void AnimSectors7_ShowNew() { _anim_sectors_7.StateMachine.SendEvent("show_new"); }
        public void AnimSectors7_HideNew() { _anim_sectors_7.StateMachine.SendEvent("hide_new"); }
        public void AnimSectors7_ShowNew2() { _anim_sectors_7.StateMachine.SendEvent("show_new_2"); }
        public void AnimSectors7_HideNew2() { _anim_sectors_7.StateMachine.SendEvent("hide_new_2"); }
        public void AnimSectors7_TierColor() { _anim_sectors_7.StateMachine.SendEvent("tier_color"); }

        public void AnimSectors8_Default() { _anim_sectors_8.StateMachine.SendEvent("default"); }
        public void AnimSectors8_Show() { _anim_sectors_8.StateMachine.SendEvent("show"); }
        public void AnimSectors8_Hide() { _anim_sectors_8.StateMachine.SendEvent("hide"); }
        public void AnimSectors8_ShowNew() { _anim_sectors_8.StateMachine.SendEvent("show_new"); }
        public void AnimSectors8_HideNew() { _anim_sectors_8.StateMachine.SendEvent("hide_new"); }
        public void AnimSectors8_ShowNew2() { _anim_sectors_8.StateMachine.SendEvent("show_new_2"); }
        public void AnimSectors8_HideNew2() { _anim_sectors_8.StateMachine.SendEvent("hide_new_2"); }
        public void AnimSectors8_TierColor() { _anim_sectors_8.StateMachine.SendEvent("tier_color"); }

        public void AnimSectors9_Default() { _anim_sectors_9.StateMachine.SendEvent("default"); }
        public void AnimSectors9_Show() { _anim_sectors_9.StateMachine.SendEvent("show"); }
        public void AnimSectors9_Hide() { _anim_sectors_9.StateMachine.SendEvent("hide"); }
        public void AnimSectors9_ShowNew() { _anim_sectors_9.StateMachine.SendEvent("show_new"); }
        public void AnimSectors9_HideNew() { _anim_sectors_9.StateMachine.SendEvent("hide_new"); }
        public void AnimSectors9_ShowNew2() { _anim_sectors_9.StateMachine.SendEvent("show_new_2"); }
        public void AnimSectors9_HideNew2() { _anim_sectors_9.StateMachine.SendEvent("hide_new_2"); }
        public void AnimSectors9_TierColor() { _anim_sectors_9.StateMachine.SendEvent("tier_color"); }

        public void AnimSectors10_Default() { _anim_sectors_10.StateMachine.SendEvent("default"); }
        public void AnimSectors10_Show() { _anim_sectors_10.StateMachine.SendEvent("show"); }
        public void AnimSectors10_Hide() { _anim_sectors_10.StateMachine.SendEvent("hide"); }
        public void AnimSectors10_ShowNew() { _anim_sectors_10.StateMachine.SendEvent("show_new"); }
        public void AnimSectors10_HideNew() { _anim_sectors_10.StateMachine.SendEvent("hide_new"); }
        public void AnimSectors10_ShowNew2() { _anim_sectors_10.StateMachine.SendEvent("show_new_2"); }
        public void AnimSectors10_HideNew2() { _anim_sectors_10.StateMachine.SendEvent("hide_new_2"); }
        public void AnimSectors10_TierColor() { _anim_sectors_10.StateMachine.SendEvent("tier_color"); }

        public void AnimSectors11_Default() { _anim_sectors_11.StateMachine.SendEvent("default"); }
        public void AnimSectors11_Show() { _anim_sectors_11.StateMachine.SendEvent("show"); }
        public void AnimSectors11_Hide() { _anim_sectors_11.StateMachine.SendEvent("hide"); }
        public void AnimSectors11_ShowNew() { _anim_sectors_11.StateMachine.SendEvent("show_new"); }
        public void AnimSectors11_HideNew() { _anim_sectors_11.StateMachine.SendEvent("hide_new"); }
        public void AnimSectors11_ShowNew2() { _anim_sectors_11.StateMachine.SendEvent("show_new_2"); }
        public void AnimSectors11_HideNew2() { _anim_sectors_11.StateMachine.SendEvent("hide_new_2"); }
        public void AnimSectors11_TierColor() { _anim_sectors_11.StateMachine.SendEvent("tier_color"); }

        /// <summary>
        /// Sector 12 closes the run; _anim_sectors_12 is the highest-numbered sector field these
        /// wrappers reach.
        /// </summary>
        public void AnimSectors12_Default() { _anim_sectors_12.StateMachine.SendEvent("default"); }
        public void AnimSectors12_Show() { _anim_sectors_12.StateMachine.SendEvent("show"); }
        public void AnimSectors12_Hide() { _anim_sectors_12.StateMachine.SendEvent("hide"); }
        public void AnimSectors12_ShowNew() { _anim_sectors_12.StateMachine.SendEvent("show_new"); }
        public void AnimSectors12_HideNew() { _anim_sectors_12.StateMachine.SendEvent("hide_new"); }
        public void AnimSectors12_ShowNew2() { _anim_sectors_12.StateMachine.SendEvent("show_new_2"); }
        public void AnimSectors12_HideNew2() { _anim_sectors_12.StateMachine.SendEvent("hide_new_2"); }
        public void AnimSectors12_TierColor() { _anim_sectors_12.StateMachine.SendEvent("tier_color"); }

        /// <summary>
        /// _dice1 takes 27 events: "noDice", "showDice" and "hideDice", then twelve "smallDelayN"
        /// and twelve "bigDelayN" events for N from 1 to 12. The delay number lives only in the
        /// event string. For example, Dice1_BigDelay7 sends "bigDelay7", and no numeric value is
        /// passed.
        /// </summary>
        public void Dice1_NoDice() { _dice1.StateMachine.SendEvent("noDice"); }
        public void Dice1_ShowDice() { _dice1.StateMachine.SendEvent("showDice"); }
        public void Dice1_HideDice() { _dice1.StateMachine.SendEvent("hideDice"); }
        /// <summary>
        /// These methods take no parameter, so choosing delay 4 means calling Dice1_SmallDelay4 by
        /// name. A number computed at run time has to be mapped to one of the twelve methods by the
        /// caller.
        /// </summary>
        public void Dice1_SmallDelay1() { _dice1.StateMachine.SendEvent("smallDelay1"); }
        public void Dice1_SmallDelay2() { _dice1.StateMachine.SendEvent("smallDelay2"); }
        public void Dice1_SmallDelay3() { _dice1.StateMachine.SendEvent("smallDelay3"); }
        public void Dice1_SmallDelay4() { _dice1.StateMachine.SendEvent("smallDelay4"); }
        public void Dice1_SmallDelay5() { _dice1.StateMachine.SendEvent("smallDelay5"); }
        public void Dice1_SmallDelay6() { _dice1.StateMachine.SendEvent("smallDelay6"); }
        public void Dice1_SmallDelay7() { _dice1.StateMachine.SendEvent("smallDelay7"); }
        public void Dice1_SmallDelay8() { _dice1.StateMachine.SendEvent("smallDelay8"); }
        public void Dice1_SmallDelay9() { _dice1.StateMachine.SendEvent("smallDelay9"); }
        public void Dice1_SmallDelay10() { _dice1.StateMachine.SendEvent("smallDelay10"); }
        public void Dice1_SmallDelay11() { _dice1.StateMachine.SendEvent("smallDelay11"); }
        public void Dice1_SmallDelay12() { _dice1.StateMachine.SendEvent("smallDelay12"); }
        /// <summary>
        /// The big-delay events mirror the small ones one for one, from 1 to 12. The strings differ
        /// only in their "big" or "small" prefix; for example, "bigDelay3" and "smallDelay3".
        /// </summary>
        public void Dice1_BigDelay1() { _dice1.StateMachine.SendEvent("bigDelay1"); }
        public void Dice1_BigDelay2() { _dice1.StateMachine.SendEvent("bigDelay2"); }
        public void Dice1_BigDelay3() { _dice1.StateMachine.SendEvent("bigDelay3"); }
        public void Dice1_BigDelay4() { _dice1.StateMachine.SendEvent("bigDelay4"); }
        public void Dice1_BigDelay5() { _dice1.StateMachine.SendEvent("bigDelay5"); }
        public void Dice1_BigDelay6() { _dice1.StateMachine.SendEvent("bigDelay6"); }
        public void Dice1_BigDelay7() { _dice1.StateMachine.SendEvent("bigDelay7"); }
        public void Dice1_BigDelay8() { _dice1.StateMachine.SendEvent("bigDelay8"); }
        public void Dice1_BigDelay9() { _dice1.StateMachine.SendEvent("bigDelay9"); }
        public void Dice1_BigDelay10() { _dice1.StateMachine.SendEvent("bigDelay10"); }
        public void Dice1_BigDelay11() { _dice1.StateMachine.SendEvent("bigDelay11"); }
        /// <summary>
        /// "bigDelay12" is the highest delay event sent to _dice1.
        /// </summary>
        public void Dice1_BigDelay12() { _dice1.StateMachine.SendEvent("bigDelay12"); }

        /// <summary>
        /// _dice2 receives the same "noDice", "showDice" and "hideDice" strings as _dice1. Of the
        /// delay events, only "smallDelay1" to "smallDelay3" are sent to it by these methods.
        /// </summary>
        public void Dice2_NoDice() { _dice2.StateMachine.SendEvent("noDice"); }
        public void Dice2_ShowDice() { _dice2.StateMachine.SendEvent("showDice"); }
        public void Dice2_HideDice() { _dice2.StateMachine.SendEvent("hideDice"); }
        /// <summary>
        /// This sends "smallDelay2" to _dice2, not _dice1. The two dice share event strings, but
        /// each call reaches one field only, so a caller wanting both dice delayed calls one method
        /// for each.
        /// </summary>
        public void Dice2_SmallDelay1() { _dice2.StateMachine.SendEvent("smallDelay1"); }
        public void Dice2_SmallDelay2() { _dice2.StateMachine.SendEvent("smallDelay2"); }
        /// <summary>
        /// "smallDelay3" is the last event in this region. Like every method here, this one makes
        /// one SendEvent call and returns nothing to the caller.
        /// </summary>
        public void Dice2_SmallDelay3() { _dice2.StateMachine.SendEvent("smallDelay3"); }

        #endregion
    }
}
