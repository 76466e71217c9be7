/*
 * Drives a scene-defined progress tooltip by sending string events to the state machines of its
 * nodes. InitializeComponents resolves the nodes by id, and OnInitialize builds two
 * index-to-action lists. Show(value) then resets the tooltip item states with "init", sends
 * "statue{value}" to both the tooltip item and statue machines, and finally sends "show" to the
 * outer tooltip machine. Hide only sends "hide". Show depends on both the node lookups and the
 * lists being in place, so it throws a NullReferenceException if it is called before either
 * initialization step has run.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System;
using System.Collections.Generic;
// ReSharper disable InconsistentNaming

namespace ZALVETIA.Common.UI.UserInterface.FortunesOdyssey.MainPage
{
	/// <summary>
	/// The ids searched in InitializeComponents ("progressTooltipStates", "statueStates",
	/// "tooltipItemStates", "crown", "staff", "necklace") must exist in the scene object this
	/// control is built on.
	/// </summary>
	[SceneResource("FortunesOdyssey/Album/progressTooltip.object")]
	public class FortunesOdysseyProgressionTooltipUiControl : UiControl {
		/// <summary>
		/// Index i holds the action that sends "statue{i}" to the tooltip item machine, so the list
		/// position itself is the mapping from a progress value to an event.
		/// </summary>
		private List<Action> _progressIndicationStates;
		/// <summary>
		/// Same index-to-event mapping as _progressIndicationStates, but it targets the statue
		/// machine. Both lists must stay the same length and in the same order, or Show will light
		/// different steps in the two machines.
		/// </summary>
		private List<Action> _statueIndicationStates;
		/// <summary>
		/// The event names the state machines expect. The methods below send matching string
		/// literals instead of these constants, so renaming an event means changing both the
		/// constant and the literal.
		/// </summary>
		public static class States {
			public const string Init = "init";
			public const string Show = "show";
			public const string Hide = "hide";
			public const string Statue0 = "statue0";
			public const string Statue1 = "statue1";
			public const string Statue2 = "statue2";
			public const string Statue3 = "statue3";
			public const string Statue4 = "statue4";
			public const string Statue5 = "statue5";
			public const string Statue6 = "statue6";
			public const string Statue7 = "statue7";
			public const string Statue8 = "statue8";
			public const string Statue9 = "statue9";
			public const string Statue10 = "statue10";
			public const string Statue11 = "statue11";
			public const string Statue12 = "statue12";
		}

		/// <summary>
		/// No setup of its own. Node fields and index lists are filled later by
		/// InitializeComponents and OnInitialize.
		/// </summary>
		public FortunesOdysseyProgressionTooltipUiControl(AbstractNode rootNode) : base(rootNode) { }

		/// <summary>
		/// Builds the two lookup lists after the base initialization. Each has 13 entries, so valid
		/// progress values are 0 to 12.
		/// </summary>
		protected override void OnInitialize() {
			base.OnInitialize();
			_progressIndicationStates = new List<Action>() {
				TooltipItemStates_Statue0,
				TooltipItemStates_Statue1,
				TooltipItemStates_Statue2,
				TooltipItemStates_Statue3,
				TooltipItemStates_Statue4,
				TooltipItemStates_Statue5,
				TooltipItemStates_Statue6,
				TooltipItemStates_Statue7,
				TooltipItemStates_Statue8,
				TooltipItemStates_Statue9,
				TooltipItemStates_Statue10,
				TooltipItemStates_Statue11,
				TooltipItemStates_Statue12,
			};
			_statueIndicationStates = new List<Action>() {
				StatueStates_Statue0,
				StatueStates_Statue1,
				StatueStates_Statue2,
				StatueStates_Statue3,
				StatueStates_Statue4,
				StatueStates_Statue5,
				StatueStates_Statue6,
				StatueStates_Statue7,
				StatueStates_Statue8,
				StatueStates_Statue9,
				StatueStates_Statue10,
				StatueStates_Statue11,
				StatueStates_Statue12,
			};
		}

		/// <summary>
		/// Example: Show(3) sends "init" then "statue3" to tooltipItemStates, "statue3" to
		/// statueStates, and then "show" to progressTooltipStates. The indicators are set before
		/// the tooltip is shown.
		/// </summary>
		public void Show(int value) {
			InitCurrentTooltipState(value);
			ProgressTooltipStates_Show();
		}

		/// <summary>
		/// Only the tooltip item machine receives "init" before its index event. The statue machine
		/// gets just the index event and moves from whatever state it was left in.
		/// </summary>
		private void InitCurrentTooltipState(int value) {
			TooltipItemStates_Init();
			// The List indexer throws ArgumentOutOfRangeException for any value below 0 or above
			// 12, before any statue event is sent but after "init" has already gone out.
			_progressIndicationStates[value]();
			_statueIndicationStates[value]();
		}

		/// <summary>
		/// Leaves the item and statue machines in their current states. The next Show resets the
		/// item machine with "init" before setting a new index.
		/// </summary>
		public void Hide() {
			ProgressTooltipStates_Hide();
		}

		#region Indicators update
		/// <summary>
		/// The outer tooltip node, found directly in the scene object. The statue and tooltip item
		/// nodes are looked up beneath it, so it must be resolved first.
		/// </summary>
		protected ControlNode _progressTooltipStates;
		protected ControlNode _statueStates;
		/// <summary>
		/// These three are resolved as plain containers under statueStates, so they expose no state
		/// machine of their own here.
		/// </summary>
		protected ContainerNode _statueStatescrown;
		protected ContainerNode _statueStatesstaff;
		protected ContainerNode _statueStatesnecklace;
		/// <summary>
		/// Sends "init" to the outer tooltip machine. Neither Show nor Hide calls it.
		/// </summary>
		public void ProgressTooltipStates_Init() {
			_progressTooltipStates.StateMachine.SendEvent("init");
		}

		public void ProgressTooltipStates_Show() {
			_progressTooltipStates.StateMachine.SendEvent("show");
		}

		public void ProgressTooltipStates_Hide() {
			_progressTooltipStates.StateMachine.SendEvent("hide");
		}

		/// <summary>
		/// Each StatueStates_StatueN sends "statueN" to the statue machine. Its effect depends on
		/// the states defined for that node in the scene. These thirteen methods fill
		/// _statueIndicationStates in index order.
		/// </summary>
		public void StatueStates_Statue0() {
			_statueStates.StateMachine.SendEvent("statue0");
		}

		public void StatueStates_Statue1() {
			_statueStates.StateMachine.SendEvent("statue1");
		}

		public void StatueStates_Statue2() {
			_statueStates.StateMachine.SendEvent("statue2");
		}

		public void StatueStates_Statue3() {
			_statueStates.StateMachine.SendEvent("statue3");
		}

		public void StatueStates_Statue4() {
			_statueStates.StateMachine.SendEvent("statue4");
		}

		public void StatueStates_Statue5() {
			_statueStates.StateMachine.SendEvent("statue5");
		}

		public void StatueStates_Statue6() {
			_statueStates.StateMachine.SendEvent("statue6");
		}

		public void StatueStates_Statue7() {
			_statueStates.StateMachine.SendEvent("statue7");
		}

		public void StatueStates_Statue8() {
			_statueStates.StateMachine.SendEvent("statue8");
		}

		public void StatueStates_Statue9() {
			_statueStates.StateMachine.SendEvent("statue9");
		}

		public void StatueStates_Statue10() {
			_statueStates.StateMachine.SendEvent("statue10");
		}

		public void StatueStates_Statue11() {
			_statueStates.StateMachine.SendEvent("statue11");
		}

		public void StatueStates_Statue12() {
			_statueStates.StateMachine.SendEvent("statue12");
		}

		/// <summary>
		/// The tooltip item node plus its three child controls. Each child has its own state
		/// machine, separate from the parent's.
		/// </summary>
		protected ControlNode _tooltipItemStates;
		protected ControlNode _tooltipItemStatescrown;
		protected ControlNode _tooltipItemStatesstaff;
		protected ControlNode _tooltipItemStatesnecklace;
		/// <summary>
		/// The reset that InitCurrentTooltipState sends before every index event on this machine.
		/// </summary>
		public void TooltipItemStates_Init() {
			_tooltipItemStates.StateMachine.SendEvent("init");
		}

		/// <summary>
		/// Each TooltipItemStates_StatueN sends "statueN" to the parent tooltip item machine. These
		/// thirteen methods fill _progressIndicationStates in index order.
		/// </summary>
		public void TooltipItemStates_Statue0() {
			_tooltipItemStates.StateMachine.SendEvent("statue0");
		}

		public void TooltipItemStates_Statue1() {
			_tooltipItemStates.StateMachine.SendEvent("statue1");
		}

		public void TooltipItemStates_Statue2() {
			_tooltipItemStates.StateMachine.SendEvent("statue2");
		}

		public void TooltipItemStates_Statue3() {
			_tooltipItemStates.StateMachine.SendEvent("statue3");
		}

		public void TooltipItemStates_Statue4() {
			_tooltipItemStates.StateMachine.SendEvent("statue4");
		}

		public void TooltipItemStates_Statue5() {
			_tooltipItemStates.StateMachine.SendEvent("statue5");
		}

		public void TooltipItemStates_Statue6() {
			_tooltipItemStates.StateMachine.SendEvent("statue6");
		}

		public void TooltipItemStates_Statue7() {
			_tooltipItemStates.StateMachine.SendEvent("statue7");
		}

		public void TooltipItemStates_Statue8() {
			_tooltipItemStates.StateMachine.SendEvent("statue8");
		}

		public void TooltipItemStates_Statue9() {
			_tooltipItemStates.StateMachine.SendEvent("statue9");
		}

		public void TooltipItemStates_Statue10() {
			_tooltipItemStates.StateMachine.SendEvent("statue10");
		}

		public void TooltipItemStates_Statue11() {
			_tooltipItemStates.StateMachine.SendEvent("statue11");
		}

		public void TooltipItemStates_Statue12() {
			_tooltipItemStates.StateMachine.SendEvent("statue12");
		}

		/// <summary>
		/// Sends the same "statueN" events, but to the machine of the "staff" child under
		/// tooltipItemStates. The index lists in OnInitialize do not include these methods.
		/// </summary>
		public void TooltipItemStatesstaff_Statue0() {
			_tooltipItemStatesstaff.StateMachine.SendEvent("statue0");
		}

		public void TooltipItemStatesstaff_Statue1() {
			_tooltipItemStatesstaff.StateMachine.SendEvent("statue1");
		}

		public void TooltipItemStatesstaff_Statue2() {
			_tooltipItemStatesstaff.StateMachine.SendEvent("statue2");
		}

		public void TooltipItemStatesstaff_Statue3() {
			_tooltipItemStatesstaff.StateMachine.SendEvent("statue3");
		}

		public void TooltipItemStatesstaff_Statue4() {
			_tooltipItemStatesstaff.StateMachine.SendEvent("statue4");
		}

		public void TooltipItemStatesstaff_Statue5() {
			_tooltipItemStatesstaff.StateMachine.SendEvent("statue5");
		}

		public void TooltipItemStatesstaff_Statue6() {
			_tooltipItemStatesstaff.StateMachine.SendEvent("statue6");
		}

		public void TooltipItemStatesstaff_Statue7() {
			_tooltipItemStatesstaff.StateMachine.SendEvent("statue7");
		}

		public void TooltipItemStatesstaff_Statue8() {
			_tooltipItemStatesstaff.StateMachine.SendEvent("statue8");
		}

		public void TooltipItemStatesstaff_Statue9() {
			_tooltipItemStatesstaff.StateMachine.SendEvent("statue9");
		}

		public void TooltipItemStatesstaff_Statue10() {
			_tooltipItemStatesstaff.StateMachine.SendEvent("statue10");
		}

		public void TooltipItemStatesstaff_Statue11() {
			_tooltipItemStatesstaff.StateMachine.SendEvent("statue11");
		}

		public void TooltipItemStatesstaff_Statue12() {
			_tooltipItemStatesstaff.StateMachine.SendEvent("statue12");
		}

		/// <summary>
		/// Same per-index events, routed to the "necklace" child's machine under tooltipItemStates.
		/// </summary>
		public void TooltipItemStatesnecklace_Statue0() {
			_tooltipItemStatesnecklace.StateMachine.SendEvent("statue0");
		}

		public void TooltipItemStatesnecklace_Statue1() {
			_tooltipItemStatesnecklace.StateMachine.SendEvent("statue1");
		}

		public void TooltipItemStatesnecklace_Statue2() {
			_tooltipItemStatesnecklace.StateMachine.SendEvent("statue2");
		}

		public void TooltipItemStatesnecklace_Statue3() {
			_tooltipItemStatesnecklace.StateMachine.SendEvent("statue3");
		}

		public void TooltipItemStatesnecklace_Statue4() {
			_tooltipItemStatesnecklace.StateMachine.SendEvent("statue4");
		}

		public void TooltipItemStatesnecklace_Statue5() {
			_tooltipItemStatesnecklace.StateMachine.SendEvent("statue5");
		}

		public void TooltipItemStatesnecklace_Statue6() {
			_tooltipItemStatesnecklace.StateMachine.SendEvent("statue6");
		}

		public void TooltipItemStatesnecklace_Statue7() {
			_tooltipItemStatesnecklace.StateMachine.SendEvent("statue7");
		}

		public void TooltipItemStatesnecklace_Statue8() {
			_tooltipItemStatesnecklace.StateMachine.SendEvent("statue8");
		}

		public void TooltipItemStatesnecklace_Statue9() {
			_tooltipItemStatesnecklace.StateMachine.SendEvent("statue9");
		}

		public void TooltipItemStatesnecklace_Statue10() {
			_tooltipItemStatesnecklace.StateMachine.SendEvent("statue10");
		}

		public void TooltipItemStatesnecklace_Statue11() {
			_tooltipItemStatesnecklace.StateMachine.SendEvent("statue11");
		}

		public void TooltipItemStatesnecklace_Statue12() {
			_tooltipItemStatesnecklace.StateMachine.SendEvent("statue12");
		}

		/// <summary>
		/// Same per-index events, routed to the "crown" child's machine under tooltipItemStates.
		/// </summary>
		public void TooltipItemStatescrown_Statue0() {
			_tooltipItemStatescrown.StateMachine.SendEvent("statue0");
		}

		public void TooltipItemStatescrown_Statue1() {
			_tooltipItemStatescrown.StateMachine.SendEvent("statue1");
		}

		public void TooltipItemStatescrown_Statue2() {
			_tooltipItemStatescrown.StateMachine.SendEvent("statue2");
		}

		public void TooltipItemStatescrown_Statue3() {
			_tooltipItemStatescrown.StateMachine.SendEvent("statue3");
		}

		public void TooltipItemStatescrown_Statue4() {
			_tooltipItemStatescrown.StateMachine.SendEvent("statue4");
		}

		public void TooltipItemStatescrown_Statue5() {
			_tooltipItemStatescrown.StateMachine.SendEvent("statue5");
		}

		public void TooltipItemStatescrown_Statue6() {
			_tooltipItemStatescrown.StateMachine.SendEvent("statue6");
		}

		public void TooltipItemStatescrown_Statue7() {
			_tooltipItemStatescrown.StateMachine.SendEvent("statue7");
		}

		public void TooltipItemStatescrown_Statue8() {
			_tooltipItemStatescrown.StateMachine.SendEvent("statue8");
		}

		public void TooltipItemStatescrown_Statue9() {
			_tooltipItemStatescrown.StateMachine.SendEvent("statue9");
		}

		public void TooltipItemStatescrown_Statue10() {
			_tooltipItemStatescrown.StateMachine.SendEvent("statue10");
		}

		public void TooltipItemStatescrown_Statue11() {
			_tooltipItemStatescrown.StateMachine.SendEvent("statue11");
		}

		public void TooltipItemStatescrown_Statue12() {
			_tooltipItemStatescrown.StateMachine.SendEvent("statue12");
		}

		#endregion

		/// <summary>
		/// Lookups run parent first: progressTooltipStates from the scene object, then statueStates
		/// and tooltipItemStates inside it, then each named child inside those. Reordering them
		/// would search through a field that has not been assigned yet. base.InitializeComponents
		/// runs last, after every field has been assigned.
		/// </summary>
		protected override void InitializeComponents() {
			_progressTooltipStates = _sceneObject.FindById<ControlNode>("progressTooltipStates");
			// statueStates and tooltipItemStates are searched only inside progressTooltipStates,
			// not across the whole scene object.
			_statueStates = _progressTooltipStates.FindById<ControlNode>("statueStates");
			_tooltipItemStates = _progressTooltipStates.FindById<ControlNode>("tooltipItemStates");
			// The same ids ("crown", "staff", "necklace") appear under both parents. Searching
			// each parent separately keeps the statue containers apart from the tooltip item
			// controls.
			_statueStatescrown = _statueStates.FindById<ContainerNode>("crown");
			_tooltipItemStatescrown = _tooltipItemStates.FindById<ControlNode>("crown");
			_statueStatesstaff = _statueStates.FindById<ContainerNode>("staff");
			_tooltipItemStatesstaff = _tooltipItemStates.FindById<ControlNode>("staff");
			_statueStatesnecklace = _statueStates.FindById<ContainerNode>("necklace");
			_tooltipItemStatesnecklace = _tooltipItemStates.FindById<ControlNode>("necklace");
			base.InitializeComponents();
		}
	}
}
