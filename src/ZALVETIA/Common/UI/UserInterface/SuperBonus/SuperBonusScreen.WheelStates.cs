/*
 * Gives the super bonus screen one public method for each pair of animated component and event.
 * Each method sends a fixed string event to the StateMachine of one field, so callers drive
 * visuals by method name instead of passing event strings around. The methods keep no state of
 * their own, take no arguments, return nothing and check nothing. The only shared state is the
 * component fields and their state machines. This code imposes no order of calls; how each event
 * is handled in the current state is up to the machine that receives it.
 */
using ZALVETIA.Common.StagesBase.ContentLoaders.Content;
using ZALVETIA.Common.UI.UserInterface.CasinoStyleAnimations;
using ZALVETIA.Common.UI.UserInterface.Controls;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UI.UserInterface.SuperBonus.Engine;
using ZALVETIA.Common.UI.UserInterface.SuperBonus.Engine.BonusWheels;
using ZALVETIA.Common.UI.UserInterface.SuperBonus.Engine.BonusWheels.SbG;
using ZALVETIA.Common.UI.UserInterface.SuperBonus.Engine.BonusWheels.SbR;
using ZALVETIA.Common.UI.UserInterface.SuperBonus.Engine.BonusWheels.SbUni;
using ZALVETIA.Common.UI.UserInterface.SuperBonus.Engine.BonusWheels.SbV;
using ZALVETIA.Common.UI.UserInterface.SuperBonus.Enum;
using ZALVETIA.Common.UI.UserInterface.SuperBonus.Streams;
using ZALVETIA.Common.UI.UserInterface.SuperBonus.Streams.Core.BonusWheels;
using ZALVETIA.Common.UI.UserInterface.SuperBonus.Streams.Core.BonusWheels.SbG;
using ZALVETIA.Common.UI.UserInterface.SuperBonus.Streams.Core.BonusWheels.SbR;
using ZALVETIA.Common.UI.UserInterface.SuperBonus.Streams.Core.BonusWheels.SbUni;
using ZALVETIA.Common.UI.UserInterface.SuperBonus.Streams.Core.BonusWheels.SbV;
using Monosyne;
using Monosyne.Components;
using Monosyne.Core;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UI.UserInterface.SuperBonus
{
   public partial class SuperBonusScreen : PopupV3Layout<Unit>, ISuperBonusScreen
   {
        #region Sector6

        /// <summary>
        /// Sector 6 switches between the "default" and "gold" events. Every sector region uses
        /// these same two names, but each method sends only to its own field, so gilding one sector
        /// leaves the others as they were. Nothing here checks _sector6, so a null field makes the
        /// call throw NullReferenceException.
        /// </summary>
        public void Sector6_Default()
        {
            this._sector6.StateMachine.SendEvent("default");
        }

        /// <summary>
        /// Sends "gold" again on every call; the method keeps no flag of its own to skip a repeat,
        /// so any repeat handling rests with the machine.
        /// </summary>
        public void Sector6_Gold()
        {
            this._sector6.StateMachine.SendEvent("gold");
        }

        #endregion

        #region Sector3

        /// <summary>
        /// The sector regions appear in the order 6, 3, 8, 10, 9, 4, 11. Nothing in this code loops
        /// over them or sets several at once, so each sector has to be switched with its own call.
        /// </summary>
        public void Sector3_Default()
        {
            this._sector3.StateMachine.SendEvent("default");
        }

        public void Sector3_Gold()
        {
            this._sector3.StateMachine.SendEvent("gold");
        }

        #endregion

        #region Sector8

        /// <summary>
        /// Same default/gold pair, bound to _sector8; only the target field differs from the other
        /// sector methods.
        /// </summary>
        public void Sector8_Default()
        {
            this._sector8.StateMachine.SendEvent("default");
        }

        public void Sector8_Gold()
        {
            this._sector8.StateMachine.SendEvent("gold");
        }

        #endregion

        #region Sector10

        /// <summary>
        /// Same pair for _sector10; to reset every sector to "default", call each sector's Default
        /// method in turn.
        /// </summary>
        public void Sector10_Default()
        {
            this._sector10.StateMachine.SendEvent("default");
        }

        public void Sector10_Gold()
        {
            this._sector10.StateMachine.SendEvent("gold");
        }

        #endregion

        #region Sector9

        /// <summary>
        /// Same pair for _sector9.
        /// </summary>
        public void Sector9_Default()
        {
            this._sector9.StateMachine.SendEvent("default");
        }

        public void Sector9_Gold()
        {
            this._sector9.StateMachine.SendEvent("gold");
        }

        #endregion

        #region Sector4

        /// <summary>
        /// Same pair for _sector4.
        /// </summary>
        public void Sector4_Default()
        {
            this._sector4.StateMachine.SendEvent("default");
        }

        public void Sector4_Gold()
        {
            this._sector4.StateMachine.SendEvent("gold");
        }

        #endregion

        #region Sector11

        /// <summary>
        /// Same pair for _sector11, the last sector region in this code.
        /// </summary>
        public void Sector11_Default()
        {
            this._sector11.StateMachine.SendEvent("default");
        }

        public void Sector11_Gold()
        {
            this._sector11.StateMachine.SendEvent("gold");
        }

        #endregion

        #region WheelFrameStates

        /// <summary>
        /// The frame takes "hide", "normal" and "golden". The same three words go to
        /// _wheelTopStates, but those are two separate machines: switching the frame to golden does
        /// not switch the top, so a caller who wants both must call both methods.
        /// </summary>
        public void WheelFrameStates_Hide()
        {
            this._wheelFrameStates.StateMachine.SendEvent("hide");
        }

        public void WheelFrameStates_Normal()
        {
            this._wheelFrameStates.StateMachine.SendEvent("normal");
        }

        public void WheelFrameStates_Golden()
        {
            this._wheelFrameStates.StateMachine.SendEvent("golden");
        }

        #endregion

        #region BallAnimStates

        /// <summary>
        /// Every event in this region is sent with a "ball_" prefix. Each literal is sent exactly
        /// as written, so renaming a method changes nothing about the event, while editing a string
        /// changes which event the machine receives.
        /// </summary>
        public void BallAnimStates_BallHide()
        {
            this._ballAnimStates.StateMachine.SendEvent("ball_hide");
        }

        public void BallAnimStates_BallGo()
        {
            this._ballAnimStates.StateMachine.SendEvent("ball_go");
        }

        /// <summary>
        /// The rotation, stopping and stop events are separate calls. No method here moves the ball
        /// from one to the next, so the caller supplies the sequence.
        /// </summary>
        public void BallAnimStates_BallRotation()
        {
            this._ballAnimStates.StateMachine.SendEvent("ball_rotation");
        }

        public void BallAnimStates_BallStopping()
        {
            this._ballAnimStates.StateMachine.SendEvent("ball_stopping");
        }

        /// <summary>
        /// A separate event from "ball_stopping", sent to the same machine; the two methods are not
        /// aliases of each other.
        /// </summary>
        public void BallAnimStates_BallStoppingSoundCycle()
        {
            this._ballAnimStates.StateMachine.SendEvent("ball_stoppingSoundCycle");
        }

        public void BallAnimStates_BallStop()
        {
            this._ballAnimStates.StateMachine.SendEvent("ball_stop");
        }

        /// <summary>
        /// Sound-off goes to _ballAnimStates, the same machine as the motion events, not to
        /// _ballStopWinSounds.
        /// </summary>
        public void BallAnimStates_BallSoundOff()
        {
            this._ballAnimStates.StateMachine.SendEvent("ball_SoundOff");
        }

        #endregion

        #region BallStopWinSounds

        /// <summary>
        /// _ballStopWinSounds takes "init" and two numbered win events.
        /// </summary>
        public void BallStopWinSounds_Init()
        {
            this._ballStopWinSounds.StateMachine.SendEvent("init");
        }

        /// <summary>
        /// Win 1 and win 2 are chosen by which method is called. Neither method takes a parameter,
        /// so the caller has to pick the variant.
        /// </summary>
        public void BallStopWinSounds_BallStopWin1()
        {
            this._ballStopWinSounds.StateMachine.SendEvent("ball_stop_win1");
        }

        public void BallStopWinSounds_BallStopWin2()
        {
            this._ballStopWinSounds.StateMachine.SendEvent("ball_stop_win2");
        }

        #endregion


        #region WheelTopAnimStates

        /// <summary>
        /// Six events drive _wheelTopAnimStates. Going from intro to static to outro takes one call
        /// per step, because this code sends one event per call and chains none.
        /// </summary>
        public void WheelTopAnimStates_Hide()
        {
            this._wheelTopAnimStates.StateMachine.SendEvent("hide");
        }

        public void WheelTopAnimStates_Intro()
        {
            this._wheelTopAnimStates.StateMachine.SendEvent("intro");
        }

        public void WheelTopAnimStates_Static()
        {
            this._wheelTopAnimStates.StateMachine.SendEvent("static");
        }

        public void WheelTopAnimStates_Outro()
        {
            this._wheelTopAnimStates.StateMachine.SendEvent("outro");
        }

        public void WheelTopAnimStates_Move()
        {
            this._wheelTopAnimStates.StateMachine.SendEvent("move");
        }

        /// <summary>
        /// "outroFinal" is a separate event from "outro" on the same machine, not a parameterised
        /// form of it.
        /// </summary>
        public void WheelTopAnimStates_OutroFinal()
        {
            this._wheelTopAnimStates.StateMachine.SendEvent("outroFinal");
        }

        #endregion

        #region WheelTopStates

        /// <summary>
        /// Separate from WheelTopAnimStates: this machine takes only hide, normal and golden,
        /// matching the frame's vocabulary rather than the animation events.
        /// </summary>
        public void WheelTopStates_Hide()
        {
            this._wheelTopStates.StateMachine.SendEvent("hide");
        }

        public void WheelTopStates_Normal()
        {
            this._wheelTopStates.StateMachine.SendEvent("normal");
        }

        public void WheelTopStates_Golden()
        {
            this._wheelTopStates.StateMachine.SendEvent("golden");
        }

        #endregion

        #region WheelEffectsStates

        /// <summary>
        /// The three effect events go to _wheelEffectsStates. "SBtoGW" and "SBtoGWOutro" are
        /// separate events, and the second is never sent for the caller automatically.
        /// </summary>
        public void WheelEffectsStates_AnimCenterState()
        {
            this._wheelEffectsStates.StateMachine.SendEvent("anim_center_state");
        }

        public void WheelEffectsStates_SBtoGW()
        {
            this._wheelEffectsStates.StateMachine.SendEvent("SBtoGW");
        }

        public void WheelEffectsStates_SBtoGWOutro()
        {
            this._wheelEffectsStates.StateMachine.SendEvent("SBtoGWOutro");
        }

        #endregion

        #region CentrAnim

        /// <summary>
        /// _centr_anim takes default, show, show2 and static.
        /// </summary>
        public void CentrAnim_Default()
        {
            this._centr_anim.StateMachine.SendEvent("default");
        }

        public void CentrAnim_Show()
        {
            this._centr_anim.StateMachine.SendEvent("show");
        }

        /// <summary>
        /// "show2" is a distinct event from "show", not an alias; the two methods send different
        /// literals.
        /// </summary>
        public void CentrAnim_Show2()
        {
            this._centr_anim.StateMachine.SendEvent("show2");
        }

        public void CentrAnim_Static()
        {
            this._centr_anim.StateMachine.SendEvent("static");
        }

        #endregion

        #region ShineSBGWstates

        /// <summary>
        /// Two shine events, "default_state" and "GoldenShine", sent verbatim in the casing shown.
        /// </summary>
        public void ShineSBGWstates_DefaultState()
        {
            this._shineSBGWstates.StateMachine.SendEvent("default_state");
        }

        public void ShineSBGWstates_GoldenShine()
        {
            this._shineSBGWstates.StateMachine.SendEvent("GoldenShine");
        }

        #endregion

        #region InfoStates

        /// <summary>
        /// Every info event name ends in "Info", unlike the bare intro and outro words used by
        /// other machines; the literals must keep that suffix.
        /// </summary>
        public void InfoStates_HideInfo()
        {
            this._infoStates.StateMachine.SendEvent("hideInfo");
        }

        public void InfoStates_IntroInfo()
        {
            this._infoStates.StateMachine.SendEvent("introInfo");
        }

        public void InfoStates_StaticInfo()
        {
            this._infoStates.StateMachine.SendEvent("staticInfo");
        }

        public void InfoStates_OutroInfo()
        {
            this._infoStates.StateMachine.SendEvent("outroInfo");
        }

        #endregion

        #region InfoButton

        /// <summary>
        /// InfoButton_Up, InfoBtn_Up and Info_Up each send "up", but to three different fields
        /// (_info_button, _info_btn, _info), so they cannot stand in for one another.
        /// </summary>
        public void InfoButton_Up()
        {
            this._info_button.StateMachine.SendEvent("up");
        }

        #endregion

        #region SectorGlowSates

        /// <summary>
        /// _sectorGlowSates has a hide and a show event. Neither names a sector, so the glow is
        /// switched as a whole, with no per-sector choice here.
        /// </summary>
        public void SectorGlowSates_HideSectorGlow()
        {
            this._sectorGlowSates.StateMachine.SendEvent("hideSectorGlow");
        }

        public void SectorGlowSates_ShowSectorGlow()
        {
            this._sectorGlowSates.StateMachine.SendEvent("showSectorGlow");
        }

        #endregion

        #region LogoStates

        /// <summary>
        /// The logo spin events map one to one from Spin1 to "spin_1" through Spin3 to "spin_3". No
        /// overload takes a number, so a new spin variant needs a new method.
        /// </summary>
        public void LogoStates_Hide()
        {
            this._logoStates.StateMachine.SendEvent("hide");
        }

        public void LogoStates_Spin1()
        {
            this._logoStates.StateMachine.SendEvent("spin_1");
        }

        public void LogoStates_Spin2()
        {
            this._logoStates.StateMachine.SendEvent("spin_2");
        }

        public void LogoStates_Spin3()
        {
            this._logoStates.StateMachine.SendEvent("spin_3");
        }

        /// <summary>
        /// This event goes to _logoStates, not to _goldenWheelLogoNew, even though the name refers
        /// to the golden wheel logo.
        /// </summary>
        public void LogoStates_GoldenWheelLogoNewState()
        {
            this._logoStates.StateMachine.SendEvent("golden_wheel_logo_new_state");
        }

        #endregion

        #region SbStates

        /// <summary>
        /// Two background events on _sbStates. PlayDissappearStates_RedBG and
        /// TextPocketStates_RedBG also send "redBG", each to its own machine, so one call changes
        /// only one of them.
        /// </summary>
        public void SbStates_RedBG()
        {
            this._sbStates.StateMachine.SendEvent("redBG");
        }

        public void SbStates_GoldenBG()
        {
            this._sbStates.StateMachine.SendEvent("goldenBG");
        }

        #endregion

        #region SbAnimStates_Dice

        /// <summary>
        /// _sbAnimStatesDice takes intro, outro and "outro_fade"; the fade is its own event, not a
        /// flag on outro.
        /// </summary>
        public void SbAnimStatesDice_Intro()
        {
            this._sbAnimStatesDice.StateMachine.SendEvent("intro");
        }

        public void SbAnimStatesDice_Outro()
        {
            this._sbAnimStatesDice.StateMachine.SendEvent("outro");
        }

        public void SbAnimStatesDice_OutroFade()
        {
            this._sbAnimStatesDice.StateMachine.SendEvent("outro_fade");
        }

        #endregion

        #region TextStartStates

        /// <summary>
        /// This region sends only "text2" and "empty".
        /// </summary>
        public void TextStartStates_Text2()
        {
            this._textStartStates.StateMachine.SendEvent("text2");
        }

        public void TextStartStates_Empty()
        {
            this._textStartStates.StateMachine.SendEvent("empty");
        }

        #endregion

        #region GoldenWheelLogoNew

        /// <summary>
        /// _goldenWheelLogoNew takes seven events. "goTop" and "goTopGolden" are distinct, as are
        /// "outro" and "outro2", so each variant needs its own method.
        /// </summary>
        public void GoldenWheelLogoNew_Intro()
        {
            this._goldenWheelLogoNew.StateMachine.SendEvent("intro");
        }

        public void GoldenWheelLogoNew_GoTop()
        {
            this._goldenWheelLogoNew.StateMachine.SendEvent("goTop");
        }

        public void GoldenWheelLogoNew_Outro()
        {
            this._goldenWheelLogoNew.StateMachine.SendEvent("outro");
        }

        public void GoldenWheelLogoNew_Top()
        {
            this._goldenWheelLogoNew.StateMachine.SendEvent("top");
        }

        public void GoldenWheelLogoNew_Outro2()
        {
            this._goldenWheelLogoNew.StateMachine.SendEvent("outro2");
        }

        /// <summary>
        /// "logoRecovery" is sent like any other event; this method does no restoring of its own.
        /// </summary>
        public void GoldenWheelLogoNew_LogoRecovery()
        {
            this._goldenWheelLogoNew.StateMachine.SendEvent("logoRecovery");
        }

        public void GoldenWheelLogoNew_GoTopGolden()
        {
            this._goldenWheelLogoNew.StateMachine.SendEvent("goTopGolden");
        }

        #endregion

        #region DiceDeluxeStates

        /// <summary>
        /// Every event for _diceDeluxeStates ends in "DD", unlike the bare names used by the golden
        /// panel machines. Collect comes in three variants: collectDD, collectDiceDD and
        /// collectTimeDD.
        /// </summary>
        public void DiceDeluxeStates_HideDD()
        {
            this._diceDeluxeStates.StateMachine.SendEvent("hideDD");
        }

        /// <summary>
        /// "introDelayDD" is a separate event from "introDD"; any delay is up to the machine,
        /// because this method sends at once.
        /// </summary>
        public void DiceDeluxeStates_IntroDelayDD()
        {
            this._diceDeluxeStates.StateMachine.SendEvent("introDelayDD");
        }

        public void DiceDeluxeStates_IntroDD()
        {
            this._diceDeluxeStates.StateMachine.SendEvent("introDD");
        }

        public void DiceDeluxeStates_OutroDD()
        {
            this._diceDeluxeStates.StateMachine.SendEvent("outroDD");
        }

        public void DiceDeluxeStates_CollectDD()
        {
            this._diceDeluxeStates.StateMachine.SendEvent("collectDD");
        }

        public void DiceDeluxeStates_CollectDiceDD()
        {
            this._diceDeluxeStates.StateMachine.SendEvent("collectDiceDD");
        }

        public void DiceDeluxeStates_CollectTimeDD()
        {
            this._diceDeluxeStates.StateMachine.SendEvent("collectTimeDD");
        }

        #endregion

        #region GoldenPanelStates

        /// <summary>
        /// Golden panel family. The panel, prize, info button and title machines share the events
        /// empty, intro, introDelay, outro, collect and collectDice. Because each field is its own
        /// machine, showing the whole panel takes one call per field.
        /// </summary>
        public void GoldenPanelStates_Empty()
        {
            this._goldenPanelStates.StateMachine.SendEvent("empty");
        }

        public void GoldenPanelStates_Intro()
        {
            this._goldenPanelStates.StateMachine.SendEvent("intro");
        }

        public void GoldenPanelStates_IntroDelay()
        {
            this._goldenPanelStates.StateMachine.SendEvent("introDelay");
        }

        public void GoldenPanelStates_Outro()
        {
            this._goldenPanelStates.StateMachine.SendEvent("outro");
        }

        public void GoldenPanelStates_Collect()
        {
            this._goldenPanelStates.StateMachine.SendEvent("collect");
        }

        public void GoldenPanelStates_CollectDice()
        {
            this._goldenPanelStates.StateMachine.SendEvent("collectDice");
        }

        #endregion

        #region GoldenPanelTimeStates

        /// <summary>
        /// The time machine adds "collectTime" to the shared set, so calling
        /// GoldenPanelStates_Collect alone leaves this part untouched.
        /// </summary>
        public void GoldenPanelTimeStates_Empty()
        {
            this._goldenPanelTimeStates.StateMachine.SendEvent("empty");
        }

        public void GoldenPanelTimeStates_Intro()
        {
            this._goldenPanelTimeStates.StateMachine.SendEvent("intro");
        }

        public void GoldenPanelTimeStates_IntroDelay()
        {
            this._goldenPanelTimeStates.StateMachine.SendEvent("introDelay");
        }

        public void GoldenPanelTimeStates_Outro()
        {
            this._goldenPanelTimeStates.StateMachine.SendEvent("outro");
        }

        public void GoldenPanelTimeStates_Collect()
        {
            this._goldenPanelTimeStates.StateMachine.SendEvent("collect");
        }

        public void GoldenPanelTimeStates_CollectDice()
        {
            this._goldenPanelTimeStates.StateMachine.SendEvent("collectDice");
        }

        /// <summary>
        /// Only the time, sum and dice deluxe machines take a collect-time event; the prize, info
        /// button and title machines have none.
        /// </summary>
        public void GoldenPanelTimeStates_CollectTime()
        {
            this._goldenPanelTimeStates.StateMachine.SendEvent("collectTime");
        }
        #endregion

        #region GpTimeLeft

        /// <summary>
        /// _gp_time_left switches between two numbered formats; the caller picks the format by
        /// choosing the method.
        /// </summary>
        public void GpTimeLeft_TimeFormat1()
        {
            this._gp_time_left.StateMachine.SendEvent("time_format1");
        }

        public void GpTimeLeft_TimeFormat2()
        {
            this._gp_time_left.StateMachine.SendEvent("time_format2");
        }

        #endregion

        #region DotsStates

        /// <summary>
        /// Dots take "on" and "off" only.
        /// </summary>
        public void DotsStates_On()
        {
            this._dotsStates.StateMachine.SendEvent("on");
        }

        public void DotsStates_Off()
        {
            this._dotsStates.StateMachine.SendEvent("off");
        }

        #endregion

        #region GoldenPanelPrizeStates

        /// <summary>
        /// The prize machine uses the shared golden panel vocabulary without collectTime.
        /// </summary>
        public void GoldenPanelPrizeStates_Empty()
        {
            this._goldenPanelPrizeStates.StateMachine.SendEvent("empty");
        }

        public void GoldenPanelPrizeStates_Intro()
        {
            this._goldenPanelPrizeStates.StateMachine.SendEvent("intro");
        }

        public void GoldenPanelPrizeStates_IntroDelay()
        {
            this._goldenPanelPrizeStates.StateMachine.SendEvent("introDelay");
        }

        public void GoldenPanelPrizeStates_Outro()
        {
            this._goldenPanelPrizeStates.StateMachine.SendEvent("outro");
        }

        public void GoldenPanelPrizeStates_Collect()
        {
            this._goldenPanelPrizeStates.StateMachine.SendEvent("collect");
        }

        public void GoldenPanelPrizeStates_CollectDice()
        {
            this._goldenPanelPrizeStates.StateMachine.SendEvent("collectDice");
        }

        #endregion

        #region GoldenPanelSumStates

        /// <summary>
        /// The sum machine has the largest golden panel set: the shared events plus collectTime,
        /// and "reachIntro" and "reachOutro", which no other panel machine takes.
        /// </summary>
        public void GoldenPanelSumStates_Empty()
        {
            this._goldenPanelSumStates.StateMachine.SendEvent("empty");
        }

        public void GoldenPanelSumStates_ReachIntro()
        {
            this._goldenPanelSumStates.StateMachine.SendEvent("reachIntro");
        }

        public void GoldenPanelSumStates_ReachOutro()
        {
            this._goldenPanelSumStates.StateMachine.SendEvent("reachOutro");
        }

        public void GoldenPanelSumStates_Intro()
        {
            this._goldenPanelSumStates.StateMachine.SendEvent("intro");
        }

        public void GoldenPanelSumStates_IntroDelay()
        {
            this._goldenPanelSumStates.StateMachine.SendEvent("introDelay");
        }

        public void GoldenPanelSumStates_Outro()
        {
            this._goldenPanelSumStates.StateMachine.SendEvent("outro");
        }

        public void GoldenPanelSumStates_Collect()
        {
            this._goldenPanelSumStates.StateMachine.SendEvent("collect");
        }

        public void GoldenPanelSumStates_CollectDice()
        {
            this._goldenPanelSumStates.StateMachine.SendEvent("collectDice");
        }

        public void GoldenPanelSumStates_CollectTime()
        {
            this._goldenPanelSumStates.StateMachine.SendEvent("collectTime");
        }

        #endregion

        #region GoldenPanelInfoBtnStates

        /// <summary>
        /// Info button panel states use the shared set without collectTime. This machine is
        /// separate from _info_btn, whose only method sends "up".
        /// </summary>
        public void GoldenPanelInfoBtnStates_Empty()
        {
            this._goldenPanelInfoBtnStates.StateMachine.SendEvent("empty");
        }

        public void GoldenPanelInfoBtnStates_Intro()
        {
            this._goldenPanelInfoBtnStates.StateMachine.SendEvent("intro");
        }

        public void GoldenPanelInfoBtnStates_IntroDelay()
        {
            this._goldenPanelInfoBtnStates.StateMachine.SendEvent("introDelay");
        }

        public void GoldenPanelInfoBtnStates_Outro()
        {
            this._goldenPanelInfoBtnStates.StateMachine.SendEvent("outro");
        }

        public void GoldenPanelInfoBtnStates_Collect()
        {
            this._goldenPanelInfoBtnStates.StateMachine.SendEvent("collect");
        }

        public void GoldenPanelInfoBtnStates_CollectDice()
        {
            this._goldenPanelInfoBtnStates.StateMachine.SendEvent("collectDice");
        }

        #endregion

        #region InfoBtn

        /// <summary>
        /// Sends "up" to _info_btn, not to _info_button or _info.
        /// </summary>
        public void InfoBtn_Up()
        {
            this._info_btn.StateMachine.SendEvent("up");
        }

        #endregion

        #region GoldenPanelTitleStates

        /// <summary>
        /// The title machine uses the shared set without collectTime, matching the prize and info
        /// button machines.
        /// </summary>
        public void GoldenPanelTitleStates_Empty()
        {
            this._goldenPanelTitleStates.StateMachine.SendEvent("empty");
        }

        public void GoldenPanelTitleStates_Intro()
        {
            this._goldenPanelTitleStates.StateMachine.SendEvent("intro");
        }

        public void GoldenPanelTitleStates_IntroDelay()
        {
            this._goldenPanelTitleStates.StateMachine.SendEvent("introDelay");
        }

        public void GoldenPanelTitleStates_Outro()
        {
            this._goldenPanelTitleStates.StateMachine.SendEvent("outro");
        }

        public void GoldenPanelTitleStates_Collect()
        {
            this._goldenPanelTitleStates.StateMachine.SendEvent("collect");
        }

        public void GoldenPanelTitleStates_CollectDice()
        {
            this._goldenPanelTitleStates.StateMachine.SendEvent("collectDice");
        }

        #endregion


        #region WedgesStates

        /// <summary>
        /// Wedges take hide, intro and outro.
        /// </summary>
        public void WedgesStates_Hide()
        {
            this._wedgesStates.StateMachine.SendEvent("hide");
        }

        public void WedgesStates_Intro()
        {
            this._wedgesStates.StateMachine.SendEvent("intro");
        }

        public void WedgesStates_Outro()
        {
            this._wedgesStates.StateMachine.SendEvent("outro");
        }

        #endregion

        #region Tooltip

        /// <summary>
        /// _tooltip switches between "default" and "tooltip".
        /// </summary>
        public void Tooltip_Default()
        {
            this._tooltip.StateMachine.SendEvent("default");
        }

        public void Tooltip_Tooltip()
        {
            this._tooltip.StateMachine.SendEvent("tooltip");
        }

        #endregion

        #region FakeTooltipBtn

        /// <summary>
        /// _fake_tooltip_btn takes only "up"; it is a separate field from _tooltip, so this call
        /// does not change the tooltip's state.
        /// </summary>
        public void FakeTooltipBtn_Up()
        {
            this._fake_tooltip_btn.StateMachine.SendEvent("up");
        }

        #endregion

        #region Info

        /// <summary>
        /// Sends "up" to _info, the third of the three separate info-related fields.
        /// </summary>
        public void Info_Up()
        {
            this._info.StateMachine.SendEvent("up");
        }

        #endregion


        #region CtaStates

        /// <summary>
        /// All 24 call-to-action events go to the one _ctaStates machine, most as appear/disappear
        /// pairs; "hide" is the only event here that is not tied to a particular prompt.
        /// </summary>
        public void CtaStates_Hide()
        {
            this._ctaStates.StateMachine.SendEvent("hide");
        }

        public void CtaStates_PlayAppear()
        {
            this._ctaStates.StateMachine.SendEvent("play_appear");
        }

        public void CtaStates_PlayDisappear()
        {
            this._ctaStates.StateMachine.SendEvent("play_disappear");
        }

        /// <summary>
        /// The suffixes "new" and "respin" separate the two collect prompts; each pair has to be
        /// used consistently.
        /// </summary>
        public void CtaStates_CollectAppearNew()
        {
            this._ctaStates.StateMachine.SendEvent("collect_appear_new");
        }

        public void CtaStates_CollectDisappearNew()
        {
            this._ctaStates.StateMachine.SendEvent("collect_disappear_new");
        }

        public void CtaStates_CollectAppearRespin()
        {
            this._ctaStates.StateMachine.SendEvent("collect_appear_respin");
        }

        public void CtaStates_CollectDisappearRespin()
        {
            this._ctaStates.StateMachine.SendEvent("collect_disappear_respin");
        }

        public void CtaStates_SpinAgainAppear()
        {
            this._ctaStates.StateMachine.SendEvent("spin_again_appear");
        }

        public void CtaStates_SpinAgainDisappear()
        {
            this._ctaStates.StateMachine.SendEvent("spin_again_disappear");
        }

        public void CtaStates_AlmostAppear()
        {
            this._ctaStates.StateMachine.SendEvent("almost_appear");
        }

        public void CtaStates_AlmostDisappear()
        {
            this._ctaStates.StateMachine.SendEvent("almost_disappear");
        }

        public void CtaStates_SpinNowRecoveryAppear()
        {
            this._ctaStates.StateMachine.SendEvent("spin_now_recovery_appear");
        }

        public void CtaStates_SpinNowRecoveryDisappear()
        {
            this._ctaStates.StateMachine.SendEvent("spin_now_recovery_disappear");
        }

        public void CtaStates_GoldenCollectAppearNormal()
        {
            this._ctaStates.StateMachine.SendEvent("golden_collect_appear_normal");
        }

        public void CtaStates_GoldenCollectDisappearNormal()
        {
            this._ctaStates.StateMachine.SendEvent("golden_collect_disappear_normal");
        }

        /// <summary>
        /// Sends "spinNowGolden" in the casing shown; neither an appear nor a disappear variant of
        /// it is sent from here.
        /// </summary>
        public void CtaStates_SpinNowGolden()
        {
            this._ctaStates.StateMachine.SendEvent("spinNowGolden");
        }

        /// <summary>
        /// The four spin-gold-new events (plain, payment, dice, dice payment) have appear methods
        /// only; ending them takes another event on this machine, such as "hide".
        /// </summary>
        public void CtaStates_SpinGoldNewAppear()
        {
            this._ctaStates.StateMachine.SendEvent("spin_gold_new_appear");
        }

        public void CtaStates_SpinGoldNewPaymentAppear()
        {
            this._ctaStates.StateMachine.SendEvent("spin_gold_new_payment_appear");
        }

        public void CtaStates_RollAppear()
        {
            this._ctaStates.StateMachine.SendEvent("roll_appear");
        }

        public void CtaStates_RollDisappear()
        {
            this._ctaStates.StateMachine.SendEvent("roll_disappear");
        }

        /// <summary>
        /// The roll tooltip has its own appear/disappear pair, separate from "roll_appear" and
        /// "roll_disappear".
        /// </summary>
        public void CtaStates_RollTooltipAppear()
        {
            this._ctaStates.StateMachine.SendEvent("roll_tooltip_appear");
        }

        public void CtaStates_RollTooltipDisappear()
        {
            this._ctaStates.StateMachine.SendEvent("roll_tooltip_disappear");
        }

        public void CtaStates_SpinGoldNewDiceAppear()
        {
            this._ctaStates.StateMachine.SendEvent("spin_gold_new_dice_appear");
        }

        public void CtaStates_SpinGoldNewDicePaymentAppear()
        {
            this._ctaStates.StateMachine.SendEvent("spin_gold_new_dice_payment_appear");
        }

        #endregion

        #region PlayBtn

        /// <summary>
        /// The "2" is part of each literal (init2, up2, dis2). CollectBtn and GoldenCollectBtn send
        /// plain "init", "up" and "dis" to their own fields.
        /// </summary>
        public void PlayBtn_Init2()
        {
            this._playBtn.StateMachine.SendEvent("init2");
        }

        public void PlayBtn_Up2()
        {
            this._playBtn.StateMachine.SendEvent("up2");
        }

        public void PlayBtn_Dis2()
        {
            this._playBtn.StateMachine.SendEvent("dis2");
        }

        #endregion

        #region PlayBtnSound

        /// <summary>
        /// _play_btn_sound is a separate field from _playBtn, so switching the sound does not
        /// change the button's own state.
        /// </summary>
        public void PlayBtnSound_SoundOff()
        {
            this._play_btn_sound.StateMachine.SendEvent("soundOff");
        }

        public void PlayBtnSound_SoundOn()
        {
            this._play_btn_sound.StateMachine.SendEvent("soundOn");
        }

        #endregion

        #region PlayDissappearStates

        /// <summary>
        /// _playDissappearStates takes "redBG" and "dice".
        /// </summary>
        public void PlayDissappearStates_RedBG()
        {
            this._playDissappearStates.StateMachine.SendEvent("redBG");
        }

        public void PlayDissappearStates_Dice()
        {
            this._playDissappearStates.StateMachine.SendEvent("dice");
        }

        #endregion

        #region CollectBtn

        /// <summary>
        /// _collectBtn takes init, up and dis, with no extra animation events.
        /// </summary>
        public void CollectBtn_Init()
        {
            this._collectBtn.StateMachine.SendEvent("init");
        }

        public void CollectBtn_Up()
        {
            this._collectBtn.StateMachine.SendEvent("up");
        }

        public void CollectBtn_Dis()
        {
            this._collectBtn.StateMachine.SendEvent("dis");
        }

        #endregion

        #region YouWonPocket

        /// <summary>
        /// _you_won_pocket takes "blue" and "red"; these are not the background events used by the
        /// pocket text.
        /// </summary>
        public void YouWonPocket_Blue()
        {
            this._you_won_pocket.StateMachine.SendEvent("blue");
        }

        public void YouWonPocket_Red()
        {
            this._you_won_pocket.StateMachine.SendEvent("red");
        }

        #endregion

        #region TextPocketStates

        /// <summary>
        /// _text_pocket_states takes "violetBG" and "redBG".
        /// </summary>
        public void TextPocketStates_VioletBG()
        {
            this._text_pocket_states.StateMachine.SendEvent("violetBG");
        }

        public void TextPocketStates_RedBG()
        {
            this._text_pocket_states.StateMachine.SendEvent("redBG");
        }

        #endregion

        #region GoldenCollectBtn

        /// <summary>
        /// Besides the init, up and dis events, _goldenCollectBtn takes "collect_anim" and
        /// "collect_btn_end". Both are sent as separate calls; neither method sends the other.
        /// </summary>
        public void GoldenCollectBtn_Init()
        {
            this._goldenCollectBtn.StateMachine.SendEvent("init");
        }

        public void GoldenCollectBtn_Up()
        {
            this._goldenCollectBtn.StateMachine.SendEvent("up");
        }

        public void GoldenCollectBtn_Dis()
        {
            this._goldenCollectBtn.StateMachine.SendEvent("dis");
        }

        public void GoldenCollectBtn_CollectAnim()
        {
            this._goldenCollectBtn.StateMachine.SendEvent("collect_anim");
        }

        public void GoldenCollectBtn_CollectBtnEnd()
        {
            this._goldenCollectBtn.StateMachine.SendEvent("collect_btn_end");
        }

        #endregion

        #region NoThanksBtn

        /// <summary>
        /// _noThanksBtn takes only "up".
        /// </summary>
        public void NoThanksBtn_Up()
        {
            this._noThanksBtn.StateMachine.SendEvent("up");
        }

        #endregion

        #region AgainBtn

        /// <summary>
        /// _againBtn takes "init" and "up".
        /// </summary>
        public void AgainBtn_Init()
        {
            this._againBtn.StateMachine.SendEvent("init");
        }

        public void AgainBtn_Up()
        {
            this._againBtn.StateMachine.SendEvent("up");
        }

        #endregion

    }
}
