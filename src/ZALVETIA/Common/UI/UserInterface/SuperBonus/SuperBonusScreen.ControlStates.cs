/*
 * Sends fixed, named events to the state machines of the popup's widgets, with one public method
 * per event. Each method picks one widget field and passes one literal string to that widget's
 * StateMachine through SendEvent. None of the methods reads state, checks its input or returns a
 * value, so the order of calls (for instance an intro before an outro) is not enforced here. What
 * an event does is decided by each widget's machine. The widget fields are instance state of the
 * partial class, and every method dereferences its field with no null check.
 */
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Scene.V3.Rendering.Containers;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UI.UserInterface.Popups;
namespace ZALVETIA.Common.UI.UserInterface.SuperBonus {
public partial class SuperBonusScreen : PopupV3Layout<Unit>, ISuperBonusScreen {
 #region Control Senders
 /// <summary>
 /// The event name is passed as a literal, so a misspelled string still compiles; nothing here
 /// checks the name against the events the machine defines.
 /// </summary>
 public void AgainBtn_Dis() {
  _againBtn.StateMachine.SendEvent("dis");
 }
 /// <summary>
 /// CloseBtn_Up and XBtn_Up send the same "up" string to different fields, _closeBtn and _xBtn, so
 /// each call reaches only its own button's machine.
 /// </summary>
 public void CloseBtn_Up() {
  _closeBtn.StateMachine.SendEvent("up");
 }
 /// <summary>
 /// The spin-now button has three senders, "init", "up" and "dis"; whether an event causes a change
 /// from the machine's current state is up to its transitions, not this code.
 /// </summary>
 public void SpinNowBtn_Init() {
  _spinNowBtn.StateMachine.SendEvent("init");
 }
 public void SpinNowBtn_Up() {
  _spinNowBtn.StateMachine.SendEvent("up");
 }
 public void SpinNowBtn_Dis() {
  _spinNowBtn.StateMachine.SendEvent("dis");
 }
 /// <summary>
 /// Empty, Intro and Outro form the pattern repeated for many *States fields below. Each call
 /// returns void and reports nothing about any animation the event may start.
 /// </summary>
 public void SpinGoldNewCoinStates_Empty() {
  _spinGoldNewCoinStates.StateMachine.SendEvent("empty");
 }
 public void SpinGoldNewCoinStates_Intro() {
  _spinGoldNewCoinStates.StateMachine.SendEvent("intro");
 }
 public void SpinGoldNewCoinStates_Outro() {
  _spinGoldNewCoinStates.StateMachine.SendEvent("outro");
 }
 public void SpinGoldDiceSpinBtnStates_Empty() {
  _spinGoldDiceSpinBtnStates.StateMachine.SendEvent("empty");
 }
 public void SpinGoldDiceSpinBtnStates_Intro() {
  _spinGoldDiceSpinBtnStates.StateMachine.SendEvent("intro");
 }
 public void SpinGoldDiceSpinBtnStates_Outro() {
  _spinGoldDiceSpinBtnStates.StateMachine.SendEvent("outro");
 }
 /// <summary>
 /// NoAnim is the only sender of "noAnim" here, and only the dice spin button states receive it.
 /// </summary>
 public void SpinGoldDiceSpinBtnStates_NoAnim() {
  _spinGoldDiceSpinBtnStates.StateMachine.SendEvent("noAnim");
 }
 /// <summary>
 /// SpinForBtn has eight senders: "up", "up2" to "up5", and "up2Dice" to "up4Dice". There is no
 /// UpDice or Up5Dice method, so a Dice variant exists only for the counts two to four.
 /// </summary>
 public void SpinForBtn_Up() {
  _spinForBtn.StateMachine.SendEvent("up");
 }
 public void SpinForBtn_Up2() {
  _spinForBtn.StateMachine.SendEvent("up2");
 }
 public void SpinForBtn_Up3() {
  _spinForBtn.StateMachine.SendEvent("up3");
 }
 public void SpinForBtn_Up4() {
  _spinForBtn.StateMachine.SendEvent("up4");
 }
 public void SpinForBtn_Up5() {
  _spinForBtn.StateMachine.SendEvent("up5");
 }
 public void SpinForBtn_Up2Dice() {
  _spinForBtn.StateMachine.SendEvent("up2Dice");
 }
 public void SpinForBtn_Up3Dice() {
  _spinForBtn.StateMachine.SendEvent("up3Dice");
 }
 public void SpinForBtn_Up4Dice() {
  _spinForBtn.StateMachine.SendEvent("up4Dice");
 }
 /// <summary>
 /// Win amount, title, close button and purchase bonus each have their own field with empty, intro
 /// and outro. Sending to one leaves the others untouched, so bringing a whole panel in takes one
 /// Intro call per field.
 /// </summary>
 public void SpinGoldDiceWinAmountStates_Empty() {
  _spinGoldDiceWinAmountStates.StateMachine.SendEvent("empty");
 }
 public void SpinGoldDiceWinAmountStates_Intro() {
  _spinGoldDiceWinAmountStates.StateMachine.SendEvent("intro");
 }
 public void SpinGoldDiceWinAmountStates_Outro() {
  _spinGoldDiceWinAmountStates.StateMachine.SendEvent("outro");
 }
 public void SpinGoldDiceTitleStates_Empty() {
  _spinGoldDiceTitleStates.StateMachine.SendEvent("empty");
 }
 public void SpinGoldDiceTitleStates_Intro() {
  _spinGoldDiceTitleStates.StateMachine.SendEvent("intro");
 }
 public void SpinGoldDiceTitleStates_Outro() {
  _spinGoldDiceTitleStates.StateMachine.SendEvent("outro");
 }
 public void SpinGoldDiceCloseBtnStates_Empty() {
  _spinGoldDiceCloseBtnStates.StateMachine.SendEvent("empty");
 }
 public void SpinGoldDiceCloseBtnStates_Intro() {
  _spinGoldDiceCloseBtnStates.StateMachine.SendEvent("intro");
 }
 public void SpinGoldDiceCloseBtnStates_Outro() {
  _spinGoldDiceCloseBtnStates.StateMachine.SendEvent("outro");
 }
 public void XBtn_Up() {
  _xBtn.StateMachine.SendEvent("up");
 }
 public void SpinGoldDicePurchaseBonusStates_Empty() {
  _spinGoldDicePurchaseBonusStates.StateMachine.SendEvent("empty");
 }
 public void SpinGoldDicePurchaseBonusStates_Intro() {
  _spinGoldDicePurchaseBonusStates.StateMachine.SendEvent("intro");
 }
 public void SpinGoldDicePurchaseBonusStates_Outro() {
  _spinGoldDicePurchaseBonusStates.StateMachine.SendEvent("outro");
 }
 /// <summary>
 /// _arrowStates is a separate field from _diceArrow1 to _diceArrow4, so these calls do not recolor
 /// the dice arrows.
 /// </summary>
 public void ArrowStates_Empty() {
  _arrowStates.StateMachine.SendEvent("empty");
 }
 public void ArrowStates_Intro() {
  _arrowStates.StateMachine.SendEvent("intro");
 }
 public void ArrowStates_Outro() {
  _arrowStates.StateMachine.SendEvent("outro");
 }
 /// <summary>
 /// Each dice arrow takes "blueArrow" or "redArrow" on its own field. Turning all four red takes
 /// four calls, DiceArrow1_RedArrow through DiceArrow4_RedArrow.
 /// </summary>
 public void DiceArrow2_BlueArrow() {
  _diceArrow2.StateMachine.SendEvent("blueArrow");
 }
 public void DiceArrow2_RedArrow() {
  _diceArrow2.StateMachine.SendEvent("redArrow");
 }
 public void DiceArrow1_BlueArrow() {
  _diceArrow1.StateMachine.SendEvent("blueArrow");
 }
 public void DiceArrow1_RedArrow() {
  _diceArrow1.StateMachine.SendEvent("redArrow");
 }
 public void DiceArrow3_BlueArrow() {
  _diceArrow3.StateMachine.SendEvent("blueArrow");
 }
 public void DiceArrow3_RedArrow() {
  _diceArrow3.StateMachine.SendEvent("redArrow");
 }
 public void DiceArrow4_BlueArrow() {
  _diceArrow4.StateMachine.SendEvent("blueArrow");
 }
 public void DiceArrow4_RedArrow() {
  _diceArrow4.StateMachine.SendEvent("redArrow");
 }
 public void SumStates_Empty() {
  _sumStates.StateMachine.SendEvent("empty");
 }
 public void SumStates_Intro() {
  _sumStates.StateMachine.SendEvent("intro");
 }
 public void SumStates_Outro() {
  _sumStates.StateMachine.SendEvent("outro");
 }
 public void TextAnimationStates_Empty() {
  _textAnimationStates.StateMachine.SendEvent("empty");
 }
 public void TextAnimationStates_Intro() {
  _textAnimationStates.StateMachine.SendEvent("intro");
 }
 public void TextAnimationStates_Outro() {
  _textAnimationStates.StateMachine.SendEvent("outro");
 }
 public void RollBtnStates_Empty() {
  _rollBtnStates.StateMachine.SendEvent("empty");
 }
 public void RollBtnStates_Intro() {
  _rollBtnStates.StateMachine.SendEvent("intro");
 }
 public void RollBtnStates_Outro() {
  _rollBtnStates.StateMachine.SendEvent("outro");
 }
 /// <summary>
 /// RollBtn_Up targets _rollBtn, while the RollBtnStates senders target _rollBtnStates, so these
 /// drive two different machines.
 /// </summary>
 public void RollBtn_Up() {
  _rollBtn.StateMachine.SendEvent("up");
 }
 public void ToolTipStates_Empty() {
  _toolTipStates.StateMachine.SendEvent("empty");
 }
 public void ToolTipStates_Intro() {
  _toolTipStates.StateMachine.SendEvent("intro");
 }
 public void ToolTipStates_Outro() {
  _toolTipStates.StateMachine.SendEvent("outro");
 }
 /// <summary>
 /// _dialogStates takes nine events: "hide" plus intro/outro pairs for dialogDice, dialog, jackpot
 /// and busted. All nine go to this one machine, whereas the empty/intro/outro senders above each
 /// address their own field.
 /// </summary>
 public void DialogStates_Hide() {
  _dialogStates.StateMachine.SendEvent("hide");
 }
 public void DialogStates_DialogDiceIntro() {
  _dialogStates.StateMachine.SendEvent("dialogDiceIntro");
 }
 public void DialogStates_DialogDiceOutro() {
  _dialogStates.StateMachine.SendEvent("dialogDiceOutro");
 }
 public void DialogStates_DialogIntro() {
  _dialogStates.StateMachine.SendEvent("dialogIntro");
 }
 public void DialogStates_DialogOutro() {
  _dialogStates.StateMachine.SendEvent("dialogOutro");
 }
 public void DialogStates_JackpotIntro() {
  _dialogStates.StateMachine.SendEvent("jackpotIntro");
 }
 public void DialogStates_JackpotOutro() {
  _dialogStates.StateMachine.SendEvent("jackpotOutro");
 }
 public void DialogStates_BustedIntro() {
  _dialogStates.StateMachine.SendEvent("bustedIntro");
 }
 public void DialogStates_BustedOutro() {
  _dialogStates.StateMachine.SendEvent("bustedOutro");
 }
 /// <summary>
 /// _multiplierDice and _multiplier both accept "violetBG" and "redBG" but are separate fields, so
 /// changing one background leaves the other as it was.
 /// </summary>
 public void MultiplierDice_VioletBG() {
  _multiplierDice.StateMachine.SendEvent("violetBG");
 }
 public void MultiplierDice_RedBG() {
  _multiplierDice.StateMachine.SendEvent("redBG");
 }
 /// <summary>
 /// These collect buttons are sent "disabled", while the again and spin-now buttons are sent "dis".
 /// Calling code cannot assume one spelling for every button.
 /// </summary>
 public void NewCollectBtn_Up() {
  _newCollectBtn.StateMachine.SendEvent("up");
 }
 public void NewCollectBtn_Disabled() {
  _newCollectBtn.StateMachine.SendEvent("disabled");
 }
 public void Multiplier_VioletBG() {
  _multiplier.StateMachine.SendEvent("violetBG");
 }
 public void Multiplier_RedBG() {
  _multiplier.StateMachine.SendEvent("redBG");
 }
 /// <summary>
 /// The method names drop the underscores of the fields _jackpot_winner_collect_Btn and
 /// _jackpot_busted_collect_Btn. The two buttons share the event strings "up" and "disabled".
 /// </summary>
 public void JackpotWinnerCollectBtn_Up() {
  _jackpot_winner_collect_Btn.StateMachine.SendEvent("up");
 }
 public void JackpotWinnerCollectBtn_Disabled() {
  _jackpot_winner_collect_Btn.StateMachine.SendEvent("disabled");
 }
 public void JackpotBustedCollectBtn_Up() {
  _jackpot_busted_collect_Btn.StateMachine.SendEvent("up");
 }
 public void JackpotBustedCollectBtn_Disabled() {
  _jackpot_busted_collect_Btn.StateMachine.SendEvent("disabled");
 }
 /// <summary>
 /// The method names do not mirror the casing of the strings: SoundsTypeStates_BGMusicOff sends
 /// "BG_Music_Off", while PlayBgMusic sends "PlayBgMusic". Renaming a method leaves the sent string
 /// unchanged.
 /// </summary>
 public void SoundsTypeStates_BGMusicOff() {
  _soundsTypeStates.StateMachine.SendEvent("BG_Music_Off");
 }
 public void SoundsTypeStates_BGMusicOn() {
  _soundsTypeStates.StateMachine.SendEvent("BG_Music_On");
 }
 public void SoundsTypeStates_DefaultState() {
  _soundsTypeStates.StateMachine.SendEvent("default_state");
 }
 public void SoundsTypeStates_DefaultSoundState() {
  _soundsTypeStates.StateMachine.SendEvent("default_sound_state");
 }
 public void SoundsTypeStates_CollectCoins() {
  _soundsTypeStates.StateMachine.SendEvent("Collect_Coins");
 }
 public void SoundsTypeStates_WheelSpin01() {
  _soundsTypeStates.StateMachine.SendEvent("Wheel_Spin_01");
 }
 public void SoundsTypeStates_CollectClickSound() {
  _soundsTypeStates.StateMachine.SendEvent("collect_click_sound");
 }
 /// <summary>
 /// "stopCoinsDelay" and "coins_delay_sound" use different spellings for related names, so when
 /// tracing these events, search by the literal string rather than by the method name.
 /// </summary>
 public void SoundsTypeStates_StopCoinsDelay() {
  _soundsTypeStates.StateMachine.SendEvent("stopCoinsDelay");
 }
 public void SoundsTypeStates_CoinsDelaySound() {
  _soundsTypeStates.StateMachine.SendEvent("coins_delay_sound");
 }
 public void SoundsTypeStates_StopBgMusic() {
  _soundsTypeStates.StateMachine.SendEvent("StopBgMusic");
 }
 public void SoundsTypeStates_IntroSound() {
  _soundsTypeStates.StateMachine.SendEvent("intro_sound");
 }
 public void SoundsTypeStates_PlayBgMusic() {
  _soundsTypeStates.StateMachine.SendEvent("PlayBgMusic");
 }
 public void SoundsTypeStates_PlaySbrMusic() {
  _soundsTypeStates.StateMachine.SendEvent("PlaySbrMusic");
 }
 public void SoundsTypeStates_GoldSound() {
  _soundsTypeStates.StateMachine.SendEvent("gold_sound");
 }
 /// <summary>
 /// The soundmaster senders come in On/Off pairs for six names: diceMany, rollSum, dice,
 /// diceRollSum, diceFly and diceRoll. All twelve senders target the single _soundmaster field.
 /// </summary>
 public void Soundmaster_DiceManyOff() {
  _soundmaster.StateMachine.SendEvent("diceManyOff");
 }
 public void Soundmaster_DiceManyOn() {
  _soundmaster.StateMachine.SendEvent("diceManyOn");
 }
 public void Soundmaster_RollSumOff() {
  _soundmaster.StateMachine.SendEvent("rollSumOff");
 }
 public void Soundmaster_RollSumOn() {
  _soundmaster.StateMachine.SendEvent("rollSumOn");
 }
 public void Soundmaster_DiceOff() {
  _soundmaster.StateMachine.SendEvent("diceOff");
 }
 public void Soundmaster_DiceOn() {
  _soundmaster.StateMachine.SendEvent("diceOn");
 }
 public void Soundmaster_DiceRollSumOff() {
  _soundmaster.StateMachine.SendEvent("diceRollSumOff");
 }
 public void Soundmaster_DiceRollSumOn() {
  _soundmaster.StateMachine.SendEvent("diceRollSumOn");
 }
 public void Soundmaster_DiceFlyOff() {
  _soundmaster.StateMachine.SendEvent("diceFlyOff");
 }
 public void Soundmaster_DiceFlyOn() {
  _soundmaster.StateMachine.SendEvent("diceFlyOn");
 }
 public void Soundmaster_DiceRollOff() {
  _soundmaster.StateMachine.SendEvent("diceRollOff");
 }
 public void Soundmaster_DiceRollOn() {
  _soundmaster.StateMachine.SendEvent("diceRollOn");
 }
 /// <summary>
 /// _tirePanelBgStates takes "hide" plus six tp variants, and picking a background variant is a
 /// single call.
 /// </summary>
 public void TirePanelBgStates_Hide() {
  _tirePanelBgStates.StateMachine.SendEvent("hide");
 }
 public void TirePanelBgStates_TpBlack() {
  _tirePanelBgStates.StateMachine.SendEvent("tpBlack");
 }
 public void TirePanelBgStates_TpRoyal() {
  _tirePanelBgStates.StateMachine.SendEvent("tpRoyal");
 }
 public void TirePanelBgStates_TpDiamond() {
  _tirePanelBgStates.StateMachine.SendEvent("tpDiamond");
 }
 public void TirePanelBgStates_TpPlatinum() {
  _tirePanelBgStates.StateMachine.SendEvent("tpPlatinum");
 }
 public void TirePanelBgStates_TpGold() {
  _tirePanelBgStates.StateMachine.SendEvent("tpGold");
 }
 public void TirePanelBgStates_TpSilver() {
  _tirePanelBgStates.StateMachine.SendEvent("tpSilver");
 }
 /// <summary>
 /// The spotlight's off event is "hide" rather than "empty", so it has no _Empty sender, and
 /// resetting it goes through DiceSpotlightStates_Hide.
 /// </summary>
 public void DiceSpotlightStates_Hide() {
  _diceSpotlightStates.StateMachine.SendEvent("hide");
 }
 public void DiceSpotlightStates_Intro() {
  _diceSpotlightStates.StateMachine.SendEvent("intro");
 }
 public void DiceSpotlightStates_Outro() {
  _diceSpotlightStates.StateMachine.SendEvent("outro");
 }
 /// <summary>
 /// The wedge glow has only two senders, "hide" and "show", and neither an intro nor an outro.
 /// </summary>
 public void WedgeGlowState_Hide() {
  _wedgeGlowState.StateMachine.SendEvent("hide");
 }
 public void WedgeGlowState_Show() {
  _wedgeGlowState.StateMachine.SendEvent("show");
 }
 #endregion Control Senders
}}
