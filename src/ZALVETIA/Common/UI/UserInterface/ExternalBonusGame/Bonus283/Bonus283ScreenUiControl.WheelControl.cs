/*
 * Drives the wheel bonus screen's visuals by sending named events to the state machines of scene
 * nodes. The two async methods post events to _winAnimationPopup and _screenStates. Each passes
 * the shared _cancelationToken both into the post call and into WithCancellation on the returned
 * task, so awaiting callers stop waiting once the token is cancelled. The pointer and win-box
 * setters write one value to the screen_0 and screen_1 copies of a node, which keeps both screens
 * showing the same thing. GetPointerDiamondObjectList groups ten placeholder nodes into four lists
 * of growing size, and the many one-line helpers each send one fixed event string synchronously
 * through a node's StateMachine.SendEvent.
 */
using Slots.Common.StagesBase;
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Fsm;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Scene.V3;
using Slots.Common.Helpers;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus283
{
	public partial class Bonus283ScreenUiControl: PopupV3Layout<ExternalBonusGameScreenResult>, IExternalBonusGameScreen
	{
		/// <summary>
		/// Builds the event name from the number alone, so stateId 3 becomes "state_3" and 0
		/// becomes "state_0". Nothing here checks the range, and any integer is formatted and
		/// posted as is. The token goes to the post call and also to WithCancellation, so
		/// cancelling it ends the await even if the post itself has not finished.
		/// </summary>
		public Task RunIndicatorUpdateAnimationAsync(int stateId)
		{
			string stateName = string.Format("state_{0}", stateId);
			return this._winAnimationPopup.PostStateMachineEventAsync(stateName, this._cancelationToken).WithCancellation(this._cancelationToken);
		}

		/// <summary>
		/// The state string is posted unchanged to _screenStates, so callers must pass an event
		/// name that machine knows, such as "static" or "anim", which ScreenStates_Static and
		/// ScreenStates_Anim below send synchronously. Cancellation works the same way as in
		/// RunIndicatorUpdateAnimationAsync.
		/// </summary>
		public Task ChangeWheelScreenAsync(string state)
		{
			return this._screenStates.PostStateMachineEventAsync(state, this._cancelationToken).WithCancellation(this._cancelationToken);
		}

		/// <summary>
		/// Looks up the length of the "anim" state, the same name that ScreenStates_Anim sends to
		/// this node. The cast to int drops any fractional part, so a duration of 1500.7 returns
		/// 1500. The unit is whatever FindStateDuration reports, and this method does not convert
		/// it.
		/// </summary>
		public int GetSwitchWheelAnimationDuration()
		{
			return (int)this._screenStates.FindStateDuration("anim");
		}

		/// <summary>
		/// Posts one event to each pointer so both screens stay aligned. The name is formatted
		/// separately for each call but comes out the same, so state 2 sends "state_2" to
		/// _screen_0Pointer and then to _screen_1Pointer. These calls return nothing to await,
		/// unlike the async methods above.
		/// </summary>
		public void SetPointerState(int state)
		{
			this._screen_0Pointer.PostStateMachineEvent(string.Format("state_{0}", state));
			this._screen_1Pointer.PostStateMachineEvent(string.Format("state_{0}", state));
		}

		/// <summary>
		/// Formats the amount once with ToCommaSeparatedString and assigns that same string to both
		/// win texts, so the two screens cannot show different totals. The method sets no other
		/// state and keeps no running sum, so each call replaces the text entirely.
		/// </summary>
		public void SetTotalWinBox(double winAmount)
		{
			string winBoxText = winAmount.ToCommaSeparatedString();
			this._screen_0win_text.TextRenderer.Text = winBoxText;
			this._screen_1win_text.TextRenderer.Text = winBoxText;
		}

		/// <summary>
		/// Iterator that yields four groups in a fixed order, holding 1, 2, 3 and 4 nodes, for a
		/// total of ten. The group at outer index i holds the fields named _placeHolder_i_0 through
		/// _placeHolder_i_i. Enumeration is lazy, so the fields are read at iteration time rather
		/// than when this method is called, and each new enumeration sees the current node
		/// references.
		/// </summary>
		public IEnumerable<IEnumerable<AbstractNode>> GetPointerDiamondObjectList()
		{
			yield return OnePointerDiamondObjectList();

			yield return TwoPointerDiamondObjectList();

			yield return ThreePointerDiamondObjectList();

			yield return FourPointerDiamondObjectList();
		}

		/// <summary>
		/// First group: one node, _placeHolder_0_0, which PlaceHolder00_Default and the
		/// PlaceHolder00_State helpers also drive.
		/// </summary>
		IEnumerable<AbstractNode> OnePointerDiamondObjectList()
		{
			yield return this._placeHolder_0_0;
		}

		/// <summary>
		/// Second group: two nodes in index order, _placeHolder_1_0 then _placeHolder_1_1.
		/// </summary>
		IEnumerable<AbstractNode> TwoPointerDiamondObjectList()
		{
			yield return this._placeHolder_1_0;
			yield return this._placeHolder_1_1;
		}

		/// <summary>
		/// Third group: three nodes, _placeHolder_2_0 through _placeHolder_2_2, in that order,
		/// matching the PlaceHolder20 to PlaceHolder22 helpers.
		/// </summary>
		IEnumerable<AbstractNode> ThreePointerDiamondObjectList()
		{
			yield return this._placeHolder_2_0;
			yield return this._placeHolder_2_1;
			yield return this._placeHolder_2_2;
		}

		/// <summary>
		/// Fourth group: four nodes, _placeHolder_3_0 through _placeHolder_3_3. Their order here is
		/// ascending, while the helper methods below list them from 3_3 down.
		/// </summary>
		IEnumerable<AbstractNode> FourPointerDiamondObjectList()
		{
			yield return this._placeHolder_3_0;
			yield return this._placeHolder_3_1;
			yield return this._placeHolder_3_2;
			yield return this._placeHolder_3_3;
		}

		/// <summary>
		/// Has an empty body, so calling it has no effect, while StopMusic below does act.
		/// </summary>
		public void PlayMusic() { }

		/// <summary>
		/// Delegates entirely to BackgroundSound_Off and adds no state of its own here.
		/// </summary>
		public void StopMusic()
		{
			this.BackgroundSound_Off();
		}

		/// <summary>
		/// These eleven helpers drive _bonusGameStart with one of the events "empty", "anim_0" to
		/// "anim_4" or "screen_0" to "screen_4". They call StateMachine.SendEvent directly and
		/// return void, so unlike the async methods there is no task to await and no cancellation
		/// token is involved.
		/// </summary>
		public void BonusGameStart_Empty() { this._bonusGameStart.StateMachine.SendEvent("empty"); }
		public void BonusGameStart_Anim0() { this._bonusGameStart.StateMachine.SendEvent("anim_0"); }
		public void BonusGameStart_Anim1() { this._bonusGameStart.StateMachine.SendEvent("anim_1"); }
		public void BonusGameStart_Anim2() { this._bonusGameStart.StateMachine.SendEvent("anim_2"); }
		public void BonusGameStart_Anim3() { this._bonusGameStart.StateMachine.SendEvent("anim_3"); }
		public void BonusGameStart_Anim4() { this._bonusGameStart.StateMachine.SendEvent("anim_4"); }
		public void BonusGameStart_Screen0() { this._bonusGameStart.StateMachine.SendEvent("screen_0"); }
		public void BonusGameStart_Screen1() { this._bonusGameStart.StateMachine.SendEvent("screen_1"); }
		public void BonusGameStart_Screen2() { this._bonusGameStart.StateMachine.SendEvent("screen_2"); }
		public void BonusGameStart_Screen3() { this._bonusGameStart.StateMachine.SendEvent("screen_3"); }
		public void BonusGameStart_Screen4() { this._bonusGameStart.StateMachine.SendEvent("screen_4"); }
		/// <summary>
		/// Each of the ten placeholders has six helpers: "default" and "state_0" to "state_4". A
		/// helper named PlaceHolderXY targets _placeHolder_X_Y, which is member Y of group X in
		/// GetPointerDiamondObjectList. For example, PlaceHolder21_State4 sends "state_4" to the
		/// second node of the three-node group.
		/// </summary>
		public void PlaceHolder33_Default() { this._placeHolder_3_3.StateMachine.SendEvent("default"); }
		public void PlaceHolder33_State0() { this._placeHolder_3_3.StateMachine.SendEvent("state_0"); }
		public void PlaceHolder33_State1() { this._placeHolder_3_3.StateMachine.SendEvent("state_1"); }
		public void PlaceHolder33_State2() { this._placeHolder_3_3.StateMachine.SendEvent("state_2"); }
		public void PlaceHolder33_State3() { this._placeHolder_3_3.StateMachine.SendEvent("state_3"); }
		public void PlaceHolder33_State4() { this._placeHolder_3_3.StateMachine.SendEvent("state_4"); }
		/// <summary>
		/// Same six events for _placeHolder_3_2, the third node of the four-node group.
		/// </summary>
		public void PlaceHolder32_Default() { this._placeHolder_3_2.StateMachine.SendEvent("default"); }
		public void PlaceHolder32_State0() { this._placeHolder_3_2.StateMachine.SendEvent("state_0"); }
		public void PlaceHolder32_State1() { this._placeHolder_3_2.StateMachine.SendEvent("state_1"); }
		public void PlaceHolder32_State2() { this._placeHolder_3_2.StateMachine.SendEvent("state_2"); }
		public void PlaceHolder32_State3() { this._placeHolder_3_2.StateMachine.SendEvent("state_3"); }
		public void PlaceHolder32_State4() { this._placeHolder_3_2.StateMachine.SendEvent("state_4"); }
		/// <summary>
		/// Same six events for _placeHolder_3_1, the second node of the four-node group.
		/// </summary>
		public void PlaceHolder31_Default() { this._placeHolder_3_1.StateMachine.SendEvent("default"); }
		public void PlaceHolder31_State0() { this._placeHolder_3_1.StateMachine.SendEvent("state_0"); }
		public void PlaceHolder31_State1() { this._placeHolder_3_1.StateMachine.SendEvent("state_1"); }
		public void PlaceHolder31_State2() { this._placeHolder_3_1.StateMachine.SendEvent("state_2"); }
		public void PlaceHolder31_State3() { this._placeHolder_3_1.StateMachine.SendEvent("state_3"); }
		public void PlaceHolder31_State4() { this._placeHolder_3_1.StateMachine.SendEvent("state_4"); }
		/// <summary>
		/// Same six events for _placeHolder_3_0, the first node of the four-node group.
		/// </summary>
		public void PlaceHolder30_Default() { this._placeHolder_3_0.StateMachine.SendEvent("default"); }
		public void PlaceHolder30_State0() { this._placeHolder_3_0.StateMachine.SendEvent("state_0"); }
		public void PlaceHolder30_State1() { this._placeHolder_3_0.StateMachine.SendEvent("state_1"); }
		public void PlaceHolder30_State2() { this._placeHolder_3_0.StateMachine.SendEvent("state_2"); }
		public void PlaceHolder30_State3() { this._placeHolder_3_0.StateMachine.SendEvent("state_3"); }
		public void PlaceHolder30_State4() { this._placeHolder_3_0.StateMachine.SendEvent("state_4"); }
		/// <summary>
		/// Same six events for _placeHolder_2_2, the last node of the three-node group.
		/// </summary>
		public void PlaceHolder22_Default() { this._placeHolder_2_2.StateMachine.SendEvent("default"); }
		public void PlaceHolder22_State0() { this._placeHolder_2_2.StateMachine.SendEvent("state_0"); }
		public void PlaceHolder22_State1() { this._placeHolder_2_2.StateMachine.SendEvent("state_1"); }
		public void PlaceHolder22_State2() { this._placeHolder_2_2.StateMachine.SendEvent("state_2"); }
		public void PlaceHolder22_State3() { this._placeHolder_2_2.StateMachine.SendEvent("state_3"); }
		public void PlaceHolder22_State4() { this._placeHolder_2_2.StateMachine.SendEvent("state_4"); }
		public void PlaceHolder21_Default() { this._placeHolder_2_1.StateMachine.SendEvent("default"); }
		public void PlaceHolder21_State0() { this._placeHolder_2_1.StateMachine.SendEvent("state_0"); }
		public void PlaceHolder21_State1() { this._placeHolder_2_1.StateMachine.SendEvent("state_1"); }
		public void PlaceHolder21_State2() { this._placeHolder_2_1.StateMachine.SendEvent("state_2"); }
		public void PlaceHolder21_State3() { this._placeHolder_2_1.StateMachine.SendEvent("state_3"); }
		public void PlaceHolder21_State4() { this._placeHolder_2_1.StateMachine.SendEvent("state_4"); }
		/// <summary>
		/// Same six events for _placeHolder_2_0, the first node of the three-node group.
		/// </summary>
		public void PlaceHolder20_Default() { this._placeHolder_2_0.StateMachine.SendEvent("default"); }
		public void PlaceHolder20_State0() { this._placeHolder_2_0.StateMachine.SendEvent("state_0"); }
		public void PlaceHolder20_State1() { this._placeHolder_2_0.StateMachine.SendEvent("state_1"); }
		public void PlaceHolder20_State2() { this._placeHolder_2_0.StateMachine.SendEvent("state_2"); }
		public void PlaceHolder20_State3() { this._placeHolder_2_0.StateMachine.SendEvent("state_3"); }
		public void PlaceHolder20_State4() { this._placeHolder_2_0.StateMachine.SendEvent("state_4"); }
		/// <summary>
		/// Same six events for _placeHolder_1_1, the second node of the two-node group.
		/// </summary>
		public void PlaceHolder11_Default() { this._placeHolder_1_1.StateMachine.SendEvent("default"); }
		public void PlaceHolder11_State0() { this._placeHolder_1_1.StateMachine.SendEvent("state_0"); }
		public void PlaceHolder11_State1() { this._placeHolder_1_1.StateMachine.SendEvent("state_1"); }
		public void PlaceHolder11_State2() { this._placeHolder_1_1.StateMachine.SendEvent("state_2"); }
		public void PlaceHolder11_State3() { this._placeHolder_1_1.StateMachine.SendEvent("state_3"); }
		public void PlaceHolder11_State4() { this._placeHolder_1_1.StateMachine.SendEvent("state_4"); }
		/// <summary>
		/// Same six events for _placeHolder_1_0, the first node of the two-node group.
		/// </summary>
		public void PlaceHolder10_Default() { this._placeHolder_1_0.StateMachine.SendEvent("default"); }
		public void PlaceHolder10_State0() { this._placeHolder_1_0.StateMachine.SendEvent("state_0"); }
		public void PlaceHolder10_State1() { this._placeHolder_1_0.StateMachine.SendEvent("state_1"); }
		public void PlaceHolder10_State2() { this._placeHolder_1_0.StateMachine.SendEvent("state_2"); }
		public void PlaceHolder10_State3() { this._placeHolder_1_0.StateMachine.SendEvent("state_3"); }
		public void PlaceHolder10_State4() { this._placeHolder_1_0.StateMachine.SendEvent("state_4"); }
		/// <summary>
		/// Same six events for _placeHolder_0_0, the only node of the first group.
		/// </summary>
		public void PlaceHolder00_Default() { this._placeHolder_0_0.StateMachine.SendEvent("default"); }
		public void PlaceHolder00_State0() { this._placeHolder_0_0.StateMachine.SendEvent("state_0"); }
		public void PlaceHolder00_State1() { this._placeHolder_0_0.StateMachine.SendEvent("state_1"); }
		public void PlaceHolder00_State2() { this._placeHolder_0_0.StateMachine.SendEvent("state_2"); }
		public void PlaceHolder00_State3() { this._placeHolder_0_0.StateMachine.SendEvent("state_3"); }
		public void PlaceHolder00_State4() { this._placeHolder_0_0.StateMachine.SendEvent("state_4"); }
		/// <summary>
		/// Sends "static" or "anim" to _screenStates, the same node that ChangeWheelScreenAsync
		/// posts to and GetSwitchWheelAnimationDuration measures. These helpers go through
		/// SendEvent instead, with no token and nothing to await.
		/// </summary>
		public void ScreenStates_Static() { this._screenStates.StateMachine.SendEvent("static"); }
		public void ScreenStates_Anim() { this._screenStates.StateMachine.SendEvent("anim"); }
		/// <summary>
		/// Switches _screen_1 among "screen_0" to "screen_4", the same screen event names that
		/// _bonusGameStart accepts above.
		/// </summary>
		public void Screen1_Screen0() { this._screen_1.StateMachine.SendEvent("screen_0"); }
		public void Screen1_Screen1() { this._screen_1.StateMachine.SendEvent("screen_1"); }
		public void Screen1_Screen2() { this._screen_1.StateMachine.SendEvent("screen_2"); }
		public void Screen1_Screen3() { this._screen_1.StateMachine.SendEvent("screen_3"); }
		public void Screen1_Screen4() { this._screen_1.StateMachine.SendEvent("screen_4"); }
		/// <summary>
		/// Sends "static", "win" or "default" to the _screen_1Wheel node.
		/// </summary>
		public void Screen1Wheel_Static() { this._screen_1Wheel.StateMachine.SendEvent("static"); }
		public void Screen1Wheel_Win() { this._screen_1Wheel.StateMachine.SendEvent("win"); }
		public void Screen1Wheel_Default() { this._screen_1Wheel.StateMachine.SendEvent("default"); }
		/// <summary>
		/// Wheel item 0 takes "prize_0" to "prize_3". Its child nodes then split by kind: prize_1
		/// and prize_2 take screen events "screen_0" to "screen_4", while prize_3 takes type events
		/// "type_0" to "type_4". The same layout repeats for items 1, 2 and 3.
		/// </summary>
		public void Screen1WheelItem0_Prize0() { this._screen_1WheelItem_0.StateMachine.SendEvent("prize_0"); }
		public void Screen1WheelItem0_Prize1() { this._screen_1WheelItem_0.StateMachine.SendEvent("prize_1"); }
		public void Screen1WheelItem0_Prize2() { this._screen_1WheelItem_0.StateMachine.SendEvent("prize_2"); }
		public void Screen1WheelItem0_Prize3() { this._screen_1WheelItem_0.StateMachine.SendEvent("prize_3"); }
		/// <summary>
		/// Screen events for item 0's prize_1 child, from "screen_0" to "screen_4".
		/// </summary>
		public void Screen1WheelItem0prize1_Screen0() { this._screen_1WheelItem_0prize_1.StateMachine.SendEvent("screen_0"); }
		public void Screen1WheelItem0prize1_Screen1() { this._screen_1WheelItem_0prize_1.StateMachine.SendEvent("screen_1"); }
		public void Screen1WheelItem0prize1_Screen2() { this._screen_1WheelItem_0prize_1.StateMachine.SendEvent("screen_2"); }
		public void Screen1WheelItem0prize1_Screen3() { this._screen_1WheelItem_0prize_1.StateMachine.SendEvent("screen_3"); }
		public void Screen1WheelItem0prize1_Screen4() { this._screen_1WheelItem_0prize_1.StateMachine.SendEvent("screen_4"); }
		/// <summary>
		/// Screen events for item 0's prize_2 child, using the same five names as prize_1.
		/// </summary>
		public void Screen1WheelItem0prize2_Screen0() { this._screen_1WheelItem_0prize_2.StateMachine.SendEvent("screen_0"); }
		public void Screen1WheelItem0prize2_Screen1() { this._screen_1WheelItem_0prize_2.StateMachine.SendEvent("screen_1"); }
		public void Screen1WheelItem0prize2_Screen2() { this._screen_1WheelItem_0prize_2.StateMachine.SendEvent("screen_2"); }
		public void Screen1WheelItem0prize2_Screen3() { this._screen_1WheelItem_0prize_2.StateMachine.SendEvent("screen_3"); }
		public void Screen1WheelItem0prize2_Screen4() { this._screen_1WheelItem_0prize_2.StateMachine.SendEvent("screen_4"); }
		/// <summary>
		/// Type events for item 0's prize_3 child, using type names instead of screen names.
		/// </summary>
		public void Screen1WheelItem0prize3_Type0() { this._screen_1WheelItem_0prize_3.StateMachine.SendEvent("type_0"); }
		public void Screen1WheelItem0prize3_Type1() { this._screen_1WheelItem_0prize_3.StateMachine.SendEvent("type_1"); }
		public void Screen1WheelItem0prize3_Type2() { this._screen_1WheelItem_0prize_3.StateMachine.SendEvent("type_2"); }
		public void Screen1WheelItem0prize3_Type3() { this._screen_1WheelItem_0prize_3.StateMachine.SendEvent("type_3"); }
		public void Screen1WheelItem0prize3_Type4() { this._screen_1WheelItem_0prize_3.StateMachine.SendEvent("type_4"); }
		/// <summary>
		/// Wheel item 1 follows the same pattern: prize events on the item, screen events on its
		/// prize_1 and prize_2 children, and type events on prize_3.
		/// </summary>
		public void Screen1WheelItem1_Prize0() { this._screen_1WheelItem_1.StateMachine.SendEvent("prize_0"); }
		public void Screen1WheelItem1_Prize1() { this._screen_1WheelItem_1.StateMachine.SendEvent("prize_1"); }
		public void Screen1WheelItem1_Prize2() { this._screen_1WheelItem_1.StateMachine.SendEvent("prize_2"); }
		public void Screen1WheelItem1_Prize3() { this._screen_1WheelItem_1.StateMachine.SendEvent("prize_3"); }
		public void Screen1WheelItem1prize1_Screen0() { this._screen_1WheelItem_1prize_1.StateMachine.SendEvent("screen_0"); }
		public void Screen1WheelItem1prize1_Screen1() { this._screen_1WheelItem_1prize_1.StateMachine.SendEvent("screen_1"); }
		public void Screen1WheelItem1prize1_Screen2() { this._screen_1WheelItem_1prize_1.StateMachine.SendEvent("screen_2"); }
		public void Screen1WheelItem1prize1_Screen3() { this._screen_1WheelItem_1prize_1.StateMachine.SendEvent("screen_3"); }
		public void Screen1WheelItem1prize1_Screen4() { this._screen_1WheelItem_1prize_1.StateMachine.SendEvent("screen_4"); }
		public void Screen1WheelItem1prize2_Screen0() { this._screen_1WheelItem_1prize_2.StateMachine.SendEvent("screen_0"); }
		public void Screen1WheelItem1prize2_Screen1() { this._screen_1WheelItem_1prize_2.StateMachine.SendEvent("screen_1"); }
		public void Screen1WheelItem1prize2_Screen2() { this._screen_1WheelItem_1prize_2.StateMachine.SendEvent("screen_2"); }
		public void Screen1WheelItem1prize2_Screen3() { this._screen_1WheelItem_1prize_2.StateMachine.SendEvent("screen_3"); }
		public void Screen1WheelItem1prize2_Screen4() { this._screen_1WheelItem_1prize_2.StateMachine.SendEvent("screen_4"); }
		/// <summary>
		/// Type events "type_0" to "type_4" for item 1's prize_3 child.
		/// </summary>
		public void Screen1WheelItem1prize3_Type0() { this._screen_1WheelItem_1prize_3.StateMachine.SendEvent("type_0"); }
		public void Screen1WheelItem1prize3_Type1() { this._screen_1WheelItem_1prize_3.StateMachine.SendEvent("type_1"); }
		public void Screen1WheelItem1prize3_Type2() { this._screen_1WheelItem_1prize_3.StateMachine.SendEvent("type_2"); }
		public void Screen1WheelItem1prize3_Type3() { this._screen_1WheelItem_1prize_3.StateMachine.SendEvent("type_3"); }
		public void Screen1WheelItem1prize3_Type4() { this._screen_1WheelItem_1prize_3.StateMachine.SendEvent("type_4"); }
		/// <summary>
		/// Wheel item 2 follows the same prize, screen and type layout as items 0 and 1.
		/// </summary>
		public void Screen1WheelItem2_Prize0() { this._screen_1WheelItem_2.StateMachine.SendEvent("prize_0"); }
		public void Screen1WheelItem2_Prize1() { this._screen_1WheelItem_2.StateMachine.SendEvent("prize_1"); }
		public void Screen1WheelItem2_Prize2() { this._screen_1WheelItem_2.StateMachine.SendEvent("prize_2"); }
		public void Screen1WheelItem2_Prize3() { this._screen_1WheelItem_2.StateMachine.SendEvent("prize_3"); }
		public void Screen1WheelItem2prize1_Screen0() { this._screen_1WheelItem_2prize_1.StateMachine.SendEvent("screen_0"); }
		public void Screen1WheelItem2prize1_Screen1() { this._screen_1WheelItem_2prize_1.StateMachine.SendEvent("screen_1"); }
		public void Screen1WheelItem2prize1_Screen2() { this._screen_1WheelItem_2prize_1.StateMachine.SendEvent("screen_2"); }
		public void Screen1WheelItem2prize1_Screen3() { this._screen_1WheelItem_2prize_1.StateMachine.SendEvent("screen_3"); }
		public void Screen1WheelItem2prize1_Screen4() { this._screen_1WheelItem_2prize_1.StateMachine.SendEvent("screen_4"); }
		public void Screen1WheelItem2prize2_Screen0() { this._screen_1WheelItem_2prize_2.StateMachine.SendEvent("screen_0"); }
		public void Screen1WheelItem2prize2_Screen1() { this._screen_1WheelItem_2prize_2.StateMachine.SendEvent("screen_1"); }
		public void Screen1WheelItem2prize2_Screen2() { this._screen_1WheelItem_2prize_2.StateMachine.SendEvent("screen_2"); }
		public void Screen1WheelItem2prize2_Screen3() { this._screen_1WheelItem_2prize_2.StateMachine.SendEvent("screen_3"); }
		public void Screen1WheelItem2prize2_Screen4() { this._screen_1WheelItem_2prize_2.StateMachine.SendEvent("screen_4"); }
		/// <summary>
		/// Type events "type_0" to "type_4" for item 2's prize_3 child.
		/// </summary>
		public void Screen1WheelItem2prize3_Type0() { this._screen_1WheelItem_2prize_3.StateMachine.SendEvent("type_0"); }
		public void Screen1WheelItem2prize3_Type1() { this._screen_1WheelItem_2prize_3.StateMachine.SendEvent("type_1"); }
		public void Screen1WheelItem2prize3_Type2() { this._screen_1WheelItem_2prize_3.StateMachine.SendEvent("type_2"); }
		public void Screen1WheelItem2prize3_Type3() { this._screen_1WheelItem_2prize_3.StateMachine.SendEvent("type_3"); }
		public void Screen1WheelItem2prize3_Type4() { this._screen_1WheelItem_2prize_3.StateMachine.SendEvent("type_4"); }
		/// <summary>
		/// Wheel item 3 follows the same layout, with "prize_0" to "prize_3" sent to
		/// _screen_1WheelItem_3.
		/// </summary>
		public void Screen1WheelItem3_Prize0() { this._screen_1WheelItem_3.StateMachine.SendEvent("prize_0"); }
		public void Screen1WheelItem3_Prize1() { this._screen_1WheelItem_3.StateMachine.SendEvent("prize_1"); }
		public void Screen1WheelItem3_Prize2() { this._screen_1WheelItem_3.StateMachine.SendEvent("prize_2"); }
		public void Screen1WheelItem3_Prize3() { this._screen_1WheelItem_3.StateMachine.SendEvent("prize_3"); }
		public void Screen1WheelItem3prize1_Screen0() { this._screen_1WheelItem_3prize_1.StateMachine.SendEvent("screen_0"); }
		public void Screen1WheelItem3prize1_Screen1() { this._screen_1WheelItem_3prize_1.StateMachine.SendEvent("screen_1"); }
		public void Screen1WheelItem3prize1_Screen2() { this._screen_1WheelItem_3prize_1.StateMachine.SendEvent("screen_2"); }
		public void Screen1WheelItem3prize1_Screen3() { this._screen_1WheelItem_3prize_1.StateMachine.SendEvent("screen_3"); }
		public void Screen1WheelItem3prize1_Screen4() { this._screen_1WheelItem_3prize_1.StateMachine.SendEvent("screen_4"); }
		public void Screen1WheelItem3prize2_Screen0() { this._screen_1WheelItem_3prize_2.StateMachine.SendEvent("screen_0"); }
		public void Screen1WheelItem3prize2_Screen1() { this._screen_1WheelItem_3prize_2.StateMachine.SendEvent("screen_1"); }
		public void Screen1WheelItem3prize2_Screen2() { this._screen_1WheelItem_3prize_2.StateMachine.SendEvent("screen_2"); }
		public void Screen1WheelItem3prize2_Screen3() { this._screen_1WheelItem_3prize_2.StateMachine.SendEvent("screen_3"); }
		public void Screen1WheelItem3prize2_Screen4() { this._screen_1WheelItem_3prize_2.StateMachine.SendEvent("screen_4"); }
		/// <summary>
		/// Type events for item 3's prize_3 child; the helpers here send "type_0", "type_1" and
		/// "type_2".
		/// </summary>
		public void Screen1WheelItem3prize3_Type0() { this._screen_1WheelItem_3prize_3.StateMachine.SendEvent("type_0"); }
		public void Screen1WheelItem3prize3_Type1() { this._screen_1WheelItem_3prize_3.StateMachine.SendEvent("type_1"); }
		public void Screen1WheelItem3prize3_Type2() { this._screen_1WheelItem_3prize_3.StateMachine.SendEvent("type_2"); }
	}
}
