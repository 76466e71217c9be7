/*
 * Wraps a popup scene as a walkthrough screen that is driven entirely through nested state
 * machines. InitializeComponents looks up one root control node, then its child control nodes by
 * id, then the buttons and layout groups nested inside particular children, and stores each one in
 * a field. Every public method after that posts or sends a single fixed event string to the state
 * machine of one stored node. A caller steps the walkthrough by choosing which node to drive and
 * which event to fire: page events go to the root, and empty, intro, outro, up or dis go to the
 * children. All of these methods need InitializeComponents to have run first, since the fields
 * stay null until it does.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Workflows;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Scene.V2;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;

namespace ZALVETIA.Common.UI.UserInterface.Challenges2.Walkthrough
{
	/// <summary>
	/// Names the scene resource for this popup; the id strings used in InitializeComponents refer
	/// to nodes expected inside that scene.
	/// </summary>
	[SceneResource("DailyQuests/WalkThrough/walkthroughMachine.object")]
	public class Challenges2WalkthroughMachineScreen : PopupV3Layout<Unit>
	{
		/// <summary>
		/// These are the event names the state machines accept. The methods below pass string
		/// literals with the same values instead of these constants, so a value changed here must
		/// also be changed in the literal that sends it, and the reverse.
		/// </summary>
		public static class States
		{
			/// <summary>
			/// Sent to the root steps machine both by ShowInitWalkthroughPage and by
			/// StepsStatesMachine_Init.
			/// </summary>
			public const string Init = "init";
			/// <summary>
			/// Page events jump from page1 straight to page9; only pages 1 and 9 to 13 have events
			/// on the root node.
			/// </summary>
			public const string Page1 = "page1";
			public const string Page9 = "page9";
			public const string Page10 = "page10";
			public const string Page11 = "page11";
			public const string Page12 = "page12";
			public const string Page13 = "page13";
			/// <summary>
			/// This is a separate event from page13 with its own pair of methods, so the choice
			/// between the two pages is made by the caller, not inside any Page13 method.
			/// </summary>
			public const string Page13Bonus = "page13_bonus";
			/// <summary>
			/// Empty, intro and outro are the events sent to the child state nodes, though not
			/// every child has a method for all three.
			/// </summary>
			public const string Empty = "empty";
			public const string Intro = "intro";
			public const string Outro = "outro";
			/// <summary>
			/// Up is sent to both buttons, while dis is sent only to the OK button.
			/// </summary>
			public const string Up = "up";
			public const string Dis = "dis";
		}

		/// <summary>
		/// This is the root node: every other ControlNode field is looked up beneath it, and it
		/// alone receives the page events.
		/// </summary>
		protected ControlNode _stepsStatesMachine;
		/// <summary>
		/// Each child state node is driven on its own with empty, intro and outro events, so
		/// several of them can be in different states at once.
		/// </summary>
		protected ControlNode _newBackgroundStates;
		protected ControlNode _newPopUpBodyStates;
		protected ControlNode _newPopUpButtonStates;
		protected ControlNode _faderIndicator1States;
		protected ControlNode _indicator1HolderStates;
		protected ControlNode _arrowIndicator1States;
		protected ControlNode _textIndicator1States;
		/// <summary>
		/// The second indicator group has fader, holder and text nodes but no arrow node, unlike
		/// the groups around it.
		/// </summary>
		protected ControlNode _faderIndicator2States;
		protected ControlNode _indicator2HolderStates;
		protected ControlNode _textIndicator2States;
		protected ControlNode _faderClaimStates;
		protected ControlNode _indicator3HolderStates;
		protected ControlNode _arrowClaimStates;
		protected ControlNode _textClaimStates;
		protected ControlNode _faderDQ2States;
		protected ControlNode _indicator4HolderStates;
		protected ControlNode _arrowDQ2States;
		protected ControlNode _textDQ2States;
		protected ControlNode _faderDQ3States;
		protected ControlNode _indicator5HolderStates;
		protected ControlNode _arrowDQ3States;
		protected ControlNode _textDQ3States;
		/// <summary>
		/// These are bonus copies of the last arrow and text pair; the bonus text node is also the
		/// parent under which the OK button is found.
		/// </summary>
		protected ControlNode _arrowDQ3States_bonus;
		protected ControlNode _textDQ3States_bonus;
		/// <summary>
		/// The buttons and layout groups are found inside specific child state nodes, not directly
		/// under the root. Moving one of them in the scene therefore means changing its lookup
		/// parent in InitializeComponents.
		/// </summary>
		protected ButtonNode _getStartedBtn;
		protected LinearLayoutGroupNode _indicator1Holder;
		protected LinearLayoutGroupNode _indicator2Holder;
		protected LinearLayoutGroupNode _indicator3Holder;
		protected LinearLayoutGroupNode _indicator4Holder;
		protected LinearLayoutGroupNode _indicator5Holder;
		protected ButtonNode _btnOk;

		/// <summary>
		/// The constructor only forwards the node to the base. The fields stay null until
		/// InitializeComponents assigns them, so calling any method here before that would throw
		/// NullReferenceException.
		/// </summary>
		public Challenges2WalkthroughMachineScreen(ContainerNode node) : base(node) { }

		/// <summary>
		/// These expose the layout group nested in each holder state node and return null until
		/// InitializeComponents has assigned them.
		/// </summary>
		public LinearLayoutGroupNode Indicator1Holder => _indicator1Holder;
		public LinearLayoutGroupNode Indicator2Holder => _indicator2Holder;
		public LinearLayoutGroupNode Indicator3Holder => _indicator3Holder;
		public LinearLayoutGroupNode Indicator4Holder => _indicator4Holder;
		public LinearLayoutGroupNode Indicator5Holder => _indicator5Holder;

		/// <summary>
		/// The Show*Page methods post an event to the root state machine and return its task
		/// unchanged, so the caller decides whether to await it; the token is passed straight
		/// through to the post call.
		/// </summary>
		public Task ShowStartWalkthroughPage(CancellationToken token)
		{
			return _stepsStatesMachine.PostStateMachineEventAsync("page1", token);
		}

		/// <summary>
		/// There are no methods for pages 2 to 8, so page9 is the next page event after page1.
		/// </summary>
		public Task ShowNinethWalkthroughPage(CancellationToken token)
		{
			return _stepsStatesMachine.PostStateMachineEventAsync("page9", token);
		}

		public Task ShowTenthWalkthroughPage(CancellationToken token)
		{
			return _stepsStatesMachine.PostStateMachineEventAsync("page10", token);
		}

		public Task ShowEleventhWalkthroughPage(CancellationToken token)
		{
			return _stepsStatesMachine.PostStateMachineEventAsync("page11", token);
		}
		
		public Task ShowTwelfthWalkthroughPage(CancellationToken token)
		{
			return _stepsStatesMachine.PostStateMachineEventAsync("page12", token);
		}
		
		public Task ShowThirteenthWalkthroughPage(CancellationToken token)
		{
			return _stepsStatesMachine.PostStateMachineEventAsync("page13", token);
		}
		
		/// <summary>
		/// Posts page13_bonus instead of page13; callers pick which of the two to show.
		/// </summary>
		public Task ShowThirteenthBonusWalkthroughPage(CancellationToken token)
		{
			return _stepsStatesMachine.PostStateMachineEventAsync("page13_bonus", token);
		}

		/// <summary>
		/// Posts the same init event that StepsStatesMachine_Init sends, but through the awaitable
		/// path with a token.
		/// </summary>
		public Task ShowInitWalkthroughPage(CancellationToken token)
		{
			return _stepsStatesMachine.PostStateMachineEventAsync("init", token);
		}

		/// <summary>
		/// The StepsStatesMachine_* methods send the same page events as the Show*Page methods but
		/// call SendEvent directly on the state machine. They return nothing to await and take no
		/// cancellation token.
		/// </summary>
		public void StepsStatesMachine_Init()
		{
			_stepsStatesMachine.StateMachine.SendEvent("init");
		}

		public void StepsStatesMachine_Page1()
		{
			_stepsStatesMachine.StateMachine.SendEvent("page1");
		}
		
		public void StepsStatesMachine_Page9()
		{
			_stepsStatesMachine.StateMachine.SendEvent("page9");
		}

		public void StepsStatesMachine_Page10()
		{
			_stepsStatesMachine.StateMachine.SendEvent("page10");
		}

		public void StepsStatesMachine_Page11()
		{
			_stepsStatesMachine.StateMachine.SendEvent("page11");
		}

		public void StepsStatesMachine_Page12()
		{
			_stepsStatesMachine.StateMachine.SendEvent("page12");
		}

		public void StepsStatesMachine_Page13()
		{
			_stepsStatesMachine.StateMachine.SendEvent("page13");
		}
		
		public void StepsStatesMachine_Page13Bonus()
		{
			_stepsStatesMachine.StateMachine.SendEvent("page13_bonus");
		}

		/// <summary>
		/// Each method from here on sends one fixed event to one child node's state machine. The
		/// events a node can receive through this class are limited to the methods written for it.
		/// </summary>
		public void NewBackgroundStates_Empty()
		{
			_newBackgroundStates.StateMachine.SendEvent("empty");
		}

		public void NewBackgroundStates_Intro()
		{
			_newBackgroundStates.StateMachine.SendEvent("intro");
		}

		public void NewBackgroundStates_Outro()
		{
			_newBackgroundStates.StateMachine.SendEvent("outro");
		}

		/// <summary>
		/// The body node has only empty and intro methods and no outro method.
		/// </summary>
		public void NewPopUpBodyStates_Empty()
		{
			_newPopUpBodyStates.StateMachine.SendEvent("empty");
		}

		public void NewPopUpBodyStates_Intro()
		{
			_newPopUpBodyStates.StateMachine.SendEvent("intro");
		}

		public void NewPopUpButtonStates_Empty()
		{
			_newPopUpButtonStates.StateMachine.SendEvent("empty");
		}

		public void NewPopUpButtonStates_Intro()
		{
			_newPopUpButtonStates.StateMachine.SendEvent("intro");
		}

		public void NewPopUpButtonStates_Outro()
		{
			_newPopUpButtonStates.StateMachine.SendEvent("outro");
		}

		/// <summary>
		/// The get-started button is driven only with up, and its node is looked up under the popup
		/// button state node.
		/// </summary>
		public void GetStartedBtn_Up()
		{
			_getStartedBtn.StateMachine.SendEvent("up");
		}

		public void FaderIndicator1States_Empty()
		{
			_faderIndicator1States.StateMachine.SendEvent("empty");
		}

		public void FaderIndicator1States_Intro()
		{
			_faderIndicator1States.StateMachine.SendEvent("intro");
		}

		public void FaderIndicator1States_Outro()
		{
			_faderIndicator1States.StateMachine.SendEvent("outro");
		}

		public void Indicator1HolderStates_Empty()
		{
			_indicator1HolderStates.StateMachine.SendEvent("empty");
		}

		public void Indicator1HolderStates_Intro()
		{
			_indicator1HolderStates.StateMachine.SendEvent("intro");
		}

		public void Indicator1HolderStates_Outro()
		{
			_indicator1HolderStates.StateMachine.SendEvent("outro");
		}

		public void ArrowIndicator1States_Empty()
		{
			_arrowIndicator1States.StateMachine.SendEvent("empty");
		}

		public void ArrowIndicator1States_Intro()
		{
			_arrowIndicator1States.StateMachine.SendEvent("intro");
		}

		public void ArrowIndicator1States_Outro()
		{
			_arrowIndicator1States.StateMachine.SendEvent("outro");
		}

		public void TextIndicator1States_Empty()
		{
			_textIndicator1States.StateMachine.SendEvent("empty");
		}

		public void TextIndicator1States_Intro()
		{
			_textIndicator1States.StateMachine.SendEvent("intro");
		}

		public void TextIndicator1States_Outro()
		{
			_textIndicator1States.StateMachine.SendEvent("outro");
		}

		/// <summary>
		/// The second indicator group has fader, holder and text methods only, with no arrow
		/// methods.
		/// </summary>
		public void FaderIndicator2States_Empty()
		{
			_faderIndicator2States.StateMachine.SendEvent("empty");
		}

		public void FaderIndicator2States_Intro()
		{
			_faderIndicator2States.StateMachine.SendEvent("intro");
		}

		public void FaderIndicator2States_Outro()
		{
			_faderIndicator2States.StateMachine.SendEvent("outro");
		}

		public void Indicator2HolderStates_Empty()
		{
			_indicator2HolderStates.StateMachine.SendEvent("empty");
		}

		public void Indicator2HolderStates_Intro()
		{
			_indicator2HolderStates.StateMachine.SendEvent("intro");
		}

		public void Indicator2HolderStates_Outro()
		{
			_indicator2HolderStates.StateMachine.SendEvent("outro");
		}

		public void TextIndicator2States_Empty()
		{
			_textIndicator2States.StateMachine.SendEvent("empty");
		}

		public void TextIndicator2States_Intro()
		{
			_textIndicator2States.StateMachine.SendEvent("intro");
		}

		public void TextIndicator2States_Outro()
		{
			_textIndicator2States.StateMachine.SendEvent("outro");
		}

		/// <summary>
		/// The claim group pairs its fader, arrow and text nodes with the third indicator holder.
		/// </summary>
		public void FaderClaimStates_Empty()
		{
			_faderClaimStates.StateMachine.SendEvent("empty");
		}

		public void FaderClaimStates_Intro()
		{
			_faderClaimStates.StateMachine.SendEvent("intro");
		}

		public void FaderClaimStates_Outro()
		{
			_faderClaimStates.StateMachine.SendEvent("outro");
		}

		public void Indicator3HolderStates_Empty()
		{
			_indicator3HolderStates.StateMachine.SendEvent("empty");
		}

		public void Indicator3HolderStates_Intro()
		{
			_indicator3HolderStates.StateMachine.SendEvent("intro");
		}

		public void Indicator3HolderStates_Outro()
		{
			_indicator3HolderStates.StateMachine.SendEvent("outro");
		}

		public void ArrowClaimStates_Empty()
		{
			_arrowClaimStates.StateMachine.SendEvent("empty");
		}

		public void ArrowClaimStates_Intro()
		{
			_arrowClaimStates.StateMachine.SendEvent("intro");
		}

		public void ArrowClaimStates_Outro()
		{
			_arrowClaimStates.StateMachine.SendEvent("outro");
		}

		public void TextClaimStates_Empty()
		{
			_textClaimStates.StateMachine.SendEvent("empty");
		}

		public void TextClaimStates_Intro()
		{
			_textClaimStates.StateMachine.SendEvent("intro");
		}

		public void TextClaimStates_Outro()
		{
			_textClaimStates.StateMachine.SendEvent("outro");
		}

		/// <summary>
		/// This group pairs with the fourth indicator holder and the next with the fifth, each with
		/// fader, arrow and text methods.
		/// </summary>
		public void FaderDQ2States_Empty()
		{
			_faderDQ2States.StateMachine.SendEvent("empty");
		}

		public void FaderDQ2States_Intro()
		{
			_faderDQ2States.StateMachine.SendEvent("intro");
		}

		public void FaderDQ2States_Outro()
		{
			_faderDQ2States.StateMachine.SendEvent("outro");
		}

		public void Indicator4HolderStates_Empty()
		{
			_indicator4HolderStates.StateMachine.SendEvent("empty");
		}

		public void Indicator4HolderStates_Intro()
		{
			_indicator4HolderStates.StateMachine.SendEvent("intro");
		}

		public void Indicator4HolderStates_Outro()
		{
			_indicator4HolderStates.StateMachine.SendEvent("outro");
		}

		public void ArrowDQ2States_Empty()
		{
			_arrowDQ2States.StateMachine.SendEvent("empty");
		}

		public void ArrowDQ2States_Intro()
		{
			_arrowDQ2States.StateMachine.SendEvent("intro");
		}

		public void ArrowDQ2States_Outro()
		{
			_arrowDQ2States.StateMachine.SendEvent("outro");
		}

		public void TextDQ2States_Empty()
		{
			_textDQ2States.StateMachine.SendEvent("empty");
		}

		public void TextDQ2States_Intro()
		{
			_textDQ2States.StateMachine.SendEvent("intro");
		}

		public void TextDQ2States_Outro()
		{
			_textDQ2States.StateMachine.SendEvent("outro");
		}

		public void FaderDQ3States_Empty()
		{
			_faderDQ3States.StateMachine.SendEvent("empty");
		}

		public void FaderDQ3States_Intro()
		{
			_faderDQ3States.StateMachine.SendEvent("intro");
		}

		public void FaderDQ3States_Outro()
		{
			_faderDQ3States.StateMachine.SendEvent("outro");
		}

		public void Indicator5HolderStates_Empty()
		{
			_indicator5HolderStates.StateMachine.SendEvent("empty");
		}

		public void Indicator5HolderStates_Intro()
		{
			_indicator5HolderStates.StateMachine.SendEvent("intro");
		}

		public void Indicator5HolderStates_Outro()
		{
			_indicator5HolderStates.StateMachine.SendEvent("outro");
		}

		public void ArrowDQ3States_Empty()
		{
			_arrowDQ3States.StateMachine.SendEvent("empty");
		}

		public void ArrowDQ3States_Intro()
		{
			_arrowDQ3States.StateMachine.SendEvent("intro");
		}

		public void ArrowDQ3States_Outro()
		{
			_arrowDQ3States.StateMachine.SendEvent("outro");
		}

		public void TextDQ3States_Empty()
		{
			_textDQ3States.StateMachine.SendEvent("empty");
		}

		public void TextDQ3States_Intro()
		{
			_textDQ3States.StateMachine.SendEvent("intro");
		}

		public void TextDQ3States_Outro()
		{
			_textDQ3States.StateMachine.SendEvent("outro");
		}
		
		/// <summary>
		/// The bonus arrow and text methods mirror the empty, intro and outro methods of the pair
		/// above them.
		/// </summary>
		public void ArrowDQ3StatesBonus_Empty()
		{
			_arrowDQ3States_bonus.StateMachine.SendEvent("empty");
		}

		public void ArrowDQ3StatesBonus_Intro()
		{
			_arrowDQ3States_bonus.StateMachine.SendEvent("intro");
		}

		public void ArrowDQ3StatesBonus_Outro()
		{
			_arrowDQ3States_bonus.StateMachine.SendEvent("outro");
		}

		public void TextDQ3StatesBonus_Empty()
		{
			_textDQ3States_bonus.StateMachine.SendEvent("empty");
		}

		public void TextDQ3StatesBonus_Intro()
		{
			_textDQ3States_bonus.StateMachine.SendEvent("intro");
		}

		public void TextDQ3StatesBonus_Outro()
		{
			_textDQ3States_bonus.StateMachine.SendEvent("outro");
		}

		/// <summary>
		/// The OK button is looked up beneath the bonus text state node, not under the popup button
		/// node.
		/// </summary>
		public void BtnOk_Up()
		{
			_btnOk.StateMachine.SendEvent("up");
		}

		/// <summary>
		/// Dis is sent only to this button; the get-started button has no dis method.
		/// </summary>
		public void BtnOk_Dis()
		{
			_btnOk.StateMachine.SendEvent("dis");
		}

		/// <summary>
		/// Resolves the nodes in dependency order: the root first, then its children by id, then
		/// the buttons and layout groups inside particular children. This order matters because
		/// each later lookup is made on a node found earlier.
		/// </summary>
		protected override void InitializeComponents()
		{
			// Looked up on the scene object held by the base class; every lookup after this
			// depends on the node it returns.
			_stepsStatesMachine = _sceneObject.FindById<ControlNode>("stepsStatesMachine");
			_newBackgroundStates = _stepsStatesMachine.FindById<ControlNode>("newBackgroundStates");
			_newPopUpBodyStates = _stepsStatesMachine.FindById<ControlNode>("newPopUpBodyStates");
			_newPopUpButtonStates = _stepsStatesMachine.FindById<ControlNode>("newPopUpButtonStates");
			_faderIndicator1States = _stepsStatesMachine.FindById<ControlNode>("faderIndicator1States");
			_indicator1HolderStates = _stepsStatesMachine.FindById<ControlNode>("indicator1HolderStates");
			_arrowIndicator1States = _stepsStatesMachine.FindById<ControlNode>("arrowIndicator1States");
			_textIndicator1States = _stepsStatesMachine.FindById<ControlNode>("textIndicator1States");
			_faderIndicator2States = _stepsStatesMachine.FindById<ControlNode>("faderIndicator2States");
			_indicator2HolderStates = _stepsStatesMachine.FindById<ControlNode>("indicator2HolderStates");
			_textIndicator2States = _stepsStatesMachine.FindById<ControlNode>("textIndicator2States");
			_faderClaimStates = _stepsStatesMachine.FindById<ControlNode>("faderClaimStates");
			_indicator3HolderStates = _stepsStatesMachine.FindById<ControlNode>("indicator3HolderStates");
			_arrowClaimStates = _stepsStatesMachine.FindById<ControlNode>("arrowClaimStates");
			_textClaimStates = _stepsStatesMachine.FindById<ControlNode>("textClaimStates");
			_faderDQ2States = _stepsStatesMachine.FindById<ControlNode>("faderDQ2States");
			_indicator4HolderStates = _stepsStatesMachine.FindById<ControlNode>("indicator4HolderStates");
			_arrowDQ2States = _stepsStatesMachine.FindById<ControlNode>("arrowDQ2States");
			_textDQ2States = _stepsStatesMachine.FindById<ControlNode>("textDQ2States");
			_faderDQ3States = _stepsStatesMachine.FindById<ControlNode>("faderDQ3States");
			_indicator5HolderStates = _stepsStatesMachine.FindById<ControlNode>("indicator5HolderStates");
			_arrowDQ3States = _stepsStatesMachine.FindById<ControlNode>("arrowDQ3States");
			_textDQ3States = _stepsStatesMachine.FindById<ControlNode>("textDQ3States");
			_arrowDQ3States_bonus = _stepsStatesMachine.FindById<ControlNode>("arrowDQ3States_bonus");
			_textDQ3States_bonus = _stepsStatesMachine.FindById<ControlNode>("textDQ3States_bonus");
			
			// In this second pass, each node is searched for inside the child state node that
			// contains it, so these lines must stay after the lookups that assign those parents.
			_getStartedBtn = _newPopUpButtonStates.FindById<ButtonNode>("getStartedBtn");
			_indicator1Holder = _indicator1HolderStates.FindById<LinearLayoutGroupNode>("indicator1Holder");
			_indicator2Holder = _indicator2HolderStates.FindById<LinearLayoutGroupNode>("indicator2Holder");
			_indicator3Holder = _indicator3HolderStates.FindById<LinearLayoutGroupNode>("indicator3Holder");
			_indicator4Holder = _indicator4HolderStates.FindById<LinearLayoutGroupNode>("indicator4Holder");
			_indicator5Holder = _indicator5HolderStates.FindById<LinearLayoutGroupNode>("indicator5Holder");
			_btnOk = _textDQ3States_bonus.FindById<ButtonNode>("btnOk");

			// Called last, after every field has been assigned, so any work the base class does
			// here sees the fields already populated.
			base.InitializeComponents();
		}
	}
}
