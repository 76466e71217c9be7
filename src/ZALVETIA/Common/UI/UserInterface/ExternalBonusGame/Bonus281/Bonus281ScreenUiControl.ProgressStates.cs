/*
 * Exposes one public method per event of several element fields, each forwarding a fixed string to
 * that field's StateMachine through SendEvent, so callers drive jackpot, character, progress,
 * page, tooltip and sound visuals by method calls instead of raw event strings. The methods keep
 * no state, read nothing and return nothing, so any state lives only inside each field's machine.
 * Each method dereferences its field directly, so the field must be assigned before the call or a
 * NullReferenceException is thrown. Warning CS0108, about members hiding inherited ones, is turned
 * off for this file and restored after the namespace closes.
 */
#pragma warning disable 108

using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus281
{
	public partial class Bonus281ScreenUiControl : PopupV3Layout<ExternalBonusGameScreenResult>, IExternalBonusGameScreen
	{
		#region State proxy methods

		#region jackpot_4

		/// <summary>
		/// Sends "default" to the machine of _jackpot_4; together with Jackpot4_Dimmed and
		/// Jackpot4_Win it covers the three events this class sends to that element, and the
		/// string, not the method name, is what the machine matches.
		/// </summary>
		public void Jackpot4_Default()
		{
			_jackpot_4.StateMachine.SendEvent("default");
		}

		public void Jackpot4_Dimmed()
		{
			_jackpot_4.StateMachine.SendEvent("dimmed");
		}

		public void Jackpot4_Win()
		{
			_jackpot_4.StateMachine.SendEvent("win");
		}

		#endregion

		#region character

		/// <summary>
		/// Character proxies map a compass-style direction to an event string, joining two
		/// directions with an underscore in vertical-last order, so Character_LeftDown sends
		/// "left_down", never "down_left".
		/// </summary>
		public void Character_Empty()
		{
			_character.StateMachine.SendEvent("empty");
		}

		public void Character_Start()
		{
			_character.StateMachine.SendEvent("start");
		}

		public void Character_Down()
		{
			_character.StateMachine.SendEvent("down");
		}

		public void Character_Up()
		{
			_character.StateMachine.SendEvent("up");
		}

		public void Character_Left()
		{
			_character.StateMachine.SendEvent("left");
		}

		public void Character_Right()
		{
			_character.StateMachine.SendEvent("right");
		}

		public void Character_LeftDown()
		{
			_character.StateMachine.SendEvent("left_down");
		}

		public void Character_RightDown()
		{
			_character.StateMachine.SendEvent("right_down");
		}

		public void Character_LeftUp()
		{
			_character.StateMachine.SendEvent("left_up");
		}

		public void Character_RightUp()
		{
			_character.StateMachine.SendEvent("right_up");
		}

		/// <summary>
		/// Each *Lose variant appends "_lose" to the matching direction string, for example
		/// Character_RightUpLose sends "right_up_lose", so moves and losing moves are separate
		/// events of the same machine.
		/// </summary>
		public void Character_DownLose()
		{
			_character.StateMachine.SendEvent("down_lose");
		}

		public void Character_UpLose()
		{
			_character.StateMachine.SendEvent("up_lose");
		}

		public void Character_LeftLose()
		{
			_character.StateMachine.SendEvent("left_lose");
		}

		public void Character_RightLose()
		{
			_character.StateMachine.SendEvent("right_lose");
		}

		public void Character_LeftDownLose()
		{
			_character.StateMachine.SendEvent("left_down_lose");
		}

		public void Character_RightDownLose()
		{
			_character.StateMachine.SendEvent("right_down_lose");
		}

		public void Character_LeftUpLose()
		{
			_character.StateMachine.SendEvent("left_up_lose");
		}

		public void Character_RightUpLose()
		{
			_character.StateMachine.SendEvent("right_up_lose");
		}

		#endregion

		#region jackpots_win_anim

		/// <summary>
		/// JackpotsWinAnim events use "state_" plus a digit from 0 to 4, the same five indices
		/// TopJackpot_State0 to TopJackpot_State4 send to _top_jackpot, though the two machines
		/// receive them independently.
		/// </summary>
		public void JackpotsWinAnim_Empty()
		{
			_jackpotsWinAnim.StateMachine.SendEvent("empty");
		}

		public void JackpotsWinAnim_State0()
		{
			_jackpotsWinAnim.StateMachine.SendEvent("state_0");
		}

		public void JackpotsWinAnim_State1()
		{
			_jackpotsWinAnim.StateMachine.SendEvent("state_1");
		}

		public void JackpotsWinAnim_State2()
		{
			_jackpotsWinAnim.StateMachine.SendEvent("state_2");
		}

		public void JackpotsWinAnim_State3()
		{
			_jackpotsWinAnim.StateMachine.SendEvent("state_3");
		}

		public void JackpotsWinAnim_State4()
		{
			_jackpotsWinAnim.StateMachine.SendEvent("state_4");
		}

		#endregion

		#region progress_0

		/// <summary>
		/// Each of the nine progress fields, _progress_0 to _progress_8, gets the same three events
		/// "empty", "anim" and "static"; the digit in the method name picks the field, not the
		/// event text.
		/// </summary>
		public void Progress0_Empty()
		{
			_progress_0.StateMachine.SendEvent("empty");
		}

		public void Progress0_Anim()
		{
			_progress_0.StateMachine.SendEvent("anim");
		}

		public void Progress0_Static()
		{
			_progress_0.StateMachine.SendEvent("static");
		}

		#endregion

		#region progress_1

		public void Progress1_Empty()
		{
			_progress_1.StateMachine.SendEvent("empty");
		}

		public void Progress1_Anim()
		{
			_progress_1.StateMachine.SendEvent("anim");
		}

		public void Progress1_Static()
		{
			_progress_1.StateMachine.SendEvent("static");
		}

		#endregion

		#region progress_2

		public void Progress2_Empty()
		{
			_progress_2.StateMachine.SendEvent("empty");
		}

		public void Progress2_Anim()
		{
			_progress_2.StateMachine.SendEvent("anim");
		}

		public void Progress2_Static()
		{
			_progress_2.StateMachine.SendEvent("static");
		}

		#endregion

		#region progress_3

		public void Progress3_Empty()
		{
			_progress_3.StateMachine.SendEvent("empty");
		}

		public void Progress3_Anim()
		{
			_progress_3.StateMachine.SendEvent("anim");
		}

		public void Progress3_Static()
		{
			_progress_3.StateMachine.SendEvent("static");
		}

		#endregion

		#region progress_4

		/// <summary>
		/// Same three events as the other progress fields; calling Progress4_Anim touches only
		/// _progress_4 and leaves the other progress machines unchanged.
		/// </summary>
		public void Progress4_Empty()
		{
			_progress_4.StateMachine.SendEvent("empty");
		}

		public void Progress4_Anim()
		{
			_progress_4.StateMachine.SendEvent("anim");
		}

		public void Progress4_Static()
		{
			_progress_4.StateMachine.SendEvent("static");
		}

		#endregion

		#region progress_5

		public void Progress5_Empty()
		{
			_progress_5.StateMachine.SendEvent("empty");
		}

		public void Progress5_Anim()
		{
			_progress_5.StateMachine.SendEvent("anim");
		}

		public void Progress5_Static()
		{
			_progress_5.StateMachine.SendEvent("static");
		}

		#endregion

		#region progress_6

		public void Progress6_Empty()
		{
			_progress_6.StateMachine.SendEvent("empty");
		}

		public void Progress6_Anim()
		{
			_progress_6.StateMachine.SendEvent("anim");
		}

		public void Progress6_Static()
		{
			_progress_6.StateMachine.SendEvent("static");
		}

		#endregion

		#region progress_7

		public void Progress7_Empty()
		{
			_progress_7.StateMachine.SendEvent("empty");
		}

		public void Progress7_Anim()
		{
			_progress_7.StateMachine.SendEvent("anim");
		}

		public void Progress7_Static()
		{
			_progress_7.StateMachine.SendEvent("static");
		}

		#endregion

		#region progress_8

		public void Progress8_Empty()
		{
			_progress_8.StateMachine.SendEvent("empty");
		}

		public void Progress8_Anim()
		{
			_progress_8.StateMachine.SendEvent("anim");
		}

		public void Progress8_Static()
		{
			_progress_8.StateMachine.SendEvent("static");
		}

		#endregion

		#region top_jackpot

		/// <summary>
		/// Sends "state_0" to _top_jackpot; this element exposes no "empty" event from this class,
		/// unlike most other elements here.
		/// </summary>
		public void TopJackpot_State0()
		{
			_top_jackpot.StateMachine.SendEvent("state_0");
		}

		public void TopJackpot_State1()
		{
			_top_jackpot.StateMachine.SendEvent("state_1");
		}

		public void TopJackpot_State2()
		{
			_top_jackpot.StateMachine.SendEvent("state_2");
		}

		public void TopJackpot_State3()
		{
			_top_jackpot.StateMachine.SendEvent("state_3");
		}

		public void TopJackpot_State4()
		{
			_top_jackpot.StateMachine.SendEvent("state_4");
		}

		#endregion

		#region progress_animation

		/// <summary>
		/// ProgressAnimation events follow "progress_" plus an index, so
		/// ProgressAnimation_Progress3 sends "progress_3".
		/// </summary>
		public void ProgressAnimation_Empty()
		{
			_progressAnimation.StateMachine.SendEvent("empty");
		}

		public void ProgressAnimation_Progress0()
		{
			_progressAnimation.StateMachine.SendEvent("progress_0");
		}

		public void ProgressAnimation_Progress1()
		{
			_progressAnimation.StateMachine.SendEvent("progress_1");
		}

		public void ProgressAnimation_Progress2()
		{
			_progressAnimation.StateMachine.SendEvent("progress_2");
		}

		public void ProgressAnimation_Progress3()
		{
			_progressAnimation.StateMachine.SendEvent("progress_3");
		}

		public void ProgressAnimation_Progress4()
		{
			_progressAnimation.StateMachine.SendEvent("progress_4");
		}

		public void ProgressAnimation_Progress5()
		{
			_progressAnimation.StateMachine.SendEvent("progress_5");
		}

		public void ProgressAnimation_Progress6()
		{
			_progressAnimation.StateMachine.SendEvent("progress_6");
		}

		public void ProgressAnimation_Progress7()
		{
			_progressAnimation.StateMachine.SendEvent("progress_7");
		}

		/// <summary>
		/// Index 8 is split into two events: the method name drops the underscore, so
		/// ProgressAnimation_Progress80 sends "progress_8_0" and ProgressAnimation_Progress81 sends
		/// "progress_8_1".
		/// </summary>
		public void ProgressAnimation_Progress80()
		{
			_progressAnimation.StateMachine.SendEvent("progress_8_0");
		}

		public void ProgressAnimation_Progress81()
		{
			_progressAnimation.StateMachine.SendEvent("progress_8_1");
		}

		#endregion

		#region total_win_anim

		/// <summary>
		/// The total win element has only two events here, "empty" and "win", sent to
		/// _totalWinAnim.
		/// </summary>
		public void TotalWinAnim_Empty()
		{
			_totalWinAnim.StateMachine.SendEvent("empty");
		}

		public void TotalWinAnim_Win()
		{
			_totalWinAnim.StateMachine.SendEvent("win");
		}

		#endregion

		#region progress_bar_controller

		/// <summary>
		/// ProgressBarController methods form two numbered families on one machine: StaticN sends
		/// "static_N" for N from 0 to 8, and AnimN sends "anim_N".
		/// </summary>
		public void ProgressBarController_Empty()
		{
			_progressBarController.StateMachine.SendEvent("empty");
		}

		public void ProgressBarController_Static0()
		{
			_progressBarController.StateMachine.SendEvent("static_0");
		}

		public void ProgressBarController_Static1()
		{
			_progressBarController.StateMachine.SendEvent("static_1");
		}

		public void ProgressBarController_Static2()
		{
			_progressBarController.StateMachine.SendEvent("static_2");
		}

		public void ProgressBarController_Static3()
		{
			_progressBarController.StateMachine.SendEvent("static_3");
		}

		public void ProgressBarController_Static4()
		{
			_progressBarController.StateMachine.SendEvent("static_4");
		}

		public void ProgressBarController_Static5()
		{
			_progressBarController.StateMachine.SendEvent("static_5");
		}

		public void ProgressBarController_Static6()
		{
			_progressBarController.StateMachine.SendEvent("static_6");
		}

		public void ProgressBarController_Static7()
		{
			_progressBarController.StateMachine.SendEvent("static_7");
		}

		public void ProgressBarController_Static8()
		{
			_progressBarController.StateMachine.SendEvent("static_8");
		}

		/// <summary>
		/// The animation family runs from "anim_0" through "anim_9", so ProgressBarController_Anim9
		/// sends an index that the static family, ending at "static_8", does not have.
		/// </summary>
		public void ProgressBarController_Anim0()
		{
			_progressBarController.StateMachine.SendEvent("anim_0");
		}

		public void ProgressBarController_Anim1()
		{
			_progressBarController.StateMachine.SendEvent("anim_1");
		}

		public void ProgressBarController_Anim2()
		{
			_progressBarController.StateMachine.SendEvent("anim_2");
		}

		public void ProgressBarController_Anim3()
		{
			_progressBarController.StateMachine.SendEvent("anim_3");
		}

		public void ProgressBarController_Anim4()
		{
			_progressBarController.StateMachine.SendEvent("anim_4");
		}

		public void ProgressBarController_Anim5()
		{
			_progressBarController.StateMachine.SendEvent("anim_5");
		}

		public void ProgressBarController_Anim6()
		{
			_progressBarController.StateMachine.SendEvent("anim_6");
		}

		public void ProgressBarController_Anim7()
		{
			_progressBarController.StateMachine.SendEvent("anim_7");
		}

		public void ProgressBarController_Anim8()
		{
			_progressBarController.StateMachine.SendEvent("anim_8");
		}

		public void ProgressBarController_Anim9()
		{
			_progressBarController.StateMachine.SendEvent("anim_9");
		}

		#endregion

		#region fly_particles

		/// <summary>
		/// Particles take "hide" and "show" rather than an "empty" event; FlyParticles_Show sends
		/// "show" to _flyParticles.
		/// </summary>
		public void FlyParticles_Hide()
		{
			_flyParticles.StateMachine.SendEvent("hide");
		}

		public void FlyParticles_Show()
		{
			_flyParticles.StateMachine.SendEvent("show");
		}

		#endregion

		#region tooltip

		/// <summary>
		/// The tooltip events carry an index suffix, so Tooltip_Hide0 sends "hide_0" and
		/// Tooltip_Show0 sends "show_0".
		/// </summary>
		public void Tooltip_Hide0()
		{
			_tooltip.StateMachine.SendEvent("hide_0");
		}

		public void Tooltip_Show0()
		{
			_tooltip.StateMachine.SendEvent("show_0");
		}

		#endregion

		#region pages

		/// <summary>
		/// Page events mirror the "state_0" to "state_4" numbering used by the jackpot elements,
		/// plus "empty", all sent to _pages.
		/// </summary>
		public void Pages_Empty()
		{
			_pages.StateMachine.SendEvent("empty");
		}

		public void Pages_State0()
		{
			_pages.StateMachine.SendEvent("state_0");
		}

		public void Pages_State1()
		{
			_pages.StateMachine.SendEvent("state_1");
		}

		public void Pages_State2()
		{
			_pages.StateMachine.SendEvent("state_2");
		}

		public void Pages_State3()
		{
			_pages.StateMachine.SendEvent("state_3");
		}

		public void Pages_State4()
		{
			_pages.StateMachine.SendEvent("state_4");
		}

		#endregion

		#region background_sound

		/// <summary>
		/// Background sound is driven through a state machine like the visuals, with "off" and "on"
		/// as its two events here.
		/// </summary>
		public void BackgroundSound_Off()
		{
			_backgroundSound.StateMachine.SendEvent("off");
		}

		public void BackgroundSound_On()
		{
			_backgroundSound.StateMachine.SendEvent("on");
		}

		#endregion

		#endregion
	}
}

#pragma warning restore 108
