/*
 * Drives a reward tooltip scene object that has eight reward slots, each with an icon placeholder
 * and a text node. InitializeComponents resolves every node from the scene tree, and OnInitialize
 * gathers the slot nodes and the per-slot state methods into index-aligned lists, so slot index 0
 * maps to item_1. Callers fill slots with AttachReward and pick a layout with SetRewardsCount,
 * which sends one item_N_left or item_N_right event to the inner tooltip state machine. A second
 * state machine, on the enclosing node, takes the intro and outro events.
 */
using System;
using System.Collections.Generic;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using static Monosyne.Ext.NodeExtensions;
using static Monosyne.Components.ComponentRemoveMode;
using System.Linq;

namespace ZALVETIA.Common.UI.UserInterface.Challenges2
{
	/// <summary>
	/// Editor Class for the Challenges2ExtendedRewardTooltip Object<br />
	/// A list of Available States:
	/// </summary>
	[SceneResource("DailyQuests/BattlePassPopups/tooltip.object")]
	public class Challenges2ExtendedRewardTooltipUiControl : UiControl
	{
		#region Fields

		
		/// <summary>
		/// Icon placeholders for slot indexes 0 to 7, in the same order as _textNodes, so one index
		/// addresses both parts of a slot.
		/// </summary>
		private IList<ContainerNode> _iconHolders;
		/// <summary>
		/// Entry i sends item_(i+1)_left, which lets SetRewardsCount pick the state by count minus
		/// one.
		/// </summary>
		private IList<Action> _stateLeftActions;
		/// <summary>
		/// Text nodes for slot indexes 0 to 7, aligned with _iconHolders.
		/// </summary>
		private IList<AbstractTextRendererNode> _textNodes;
		/// <summary>
		/// Entry i sends item_(i+1)_right, mirroring _stateLeftActions.
		/// </summary>
		private IList<Action> _stateRightActions;
		/// <summary>
		/// Outer state machine node: it receives intro and outro and contains _tooltipStates.
		/// </summary>
		protected ControlNode _tooltipMilestoneStates;
		/// <summary>
		/// Inner state machine node: it receives default and the item_N_left or item_N_right
		/// events, and is the parent of all eight item containers.
		/// </summary>
		protected ControlNode _tooltipStates;
		protected ContainerNode _item_1;
		protected ContainerNode _item_2;
		protected ContainerNode _item_3;
		protected ContainerNode _item_4;
		protected ContainerNode _item_5;
		protected ContainerNode _item_6;
		protected ContainerNode _item_7;
		protected ContainerNode _item_8;
		protected MultilineBitmapTextNode _item_1txt;
		protected MultilineBitmapTextNode _item_2txt;
		protected MultilineBitmapTextNode _item_3txt;
		protected MultilineBitmapTextNode _item_4txt;
		protected MultilineBitmapTextNode _item_5txt;
		protected MultilineBitmapTextNode _item_6txt;
		protected MultilineBitmapTextNode _item_7txt;
		protected MultilineBitmapTextNode _item_8txt;
		protected ContainerNode _item_1icon_placeholder;
		protected ContainerNode _item_2icon_placeholder;
		protected ContainerNode _item_3icon_placeholder;
		protected ContainerNode _item_4icon_placeholder;
		protected ContainerNode _item_5icon_placeholder;
		protected ContainerNode _item_6icon_placeholder;
		protected ContainerNode _item_7icon_placeholder;
		protected ContainerNode _item_8icon_placeholder;
		#endregion

		#region Constructors

		public Challenges2ExtendedRewardTooltipUiControl(AbstractNode rootNode) : base(rootNode)
		{
		}

		/// <summary>
		/// The lists copy the node references held by the fields when this runs, so the fields must
		/// already be filled by InitializeComponents. A field reassigned later is not seen by the
		/// lists.
		/// </summary>
		protected override void OnInitialize()
		{
			_iconHolders = new List<ContainerNode>()
			{
				_item_1icon_placeholder, _item_2icon_placeholder, _item_3icon_placeholder, _item_4icon_placeholder, _item_5icon_placeholder, 
				_item_6icon_placeholder, _item_7icon_placeholder, _item_8icon_placeholder
			};

			_stateLeftActions = new List<Action>()
			{
				TooltipStates_Item1Left, TooltipStates_Item2Left, TooltipStates_Item3Left, TooltipStates_Item4Left, TooltipStates_Item5Left,
				TooltipStates_Item6Left, TooltipStates_Item7Left, TooltipStates_Item8Left
			};

			_stateRightActions = new List<Action>()
			{
				TooltipStates_Item1Right, TooltipStates_Item2Right, TooltipStates_Item3Right, TooltipStates_Item4Right, TooltipStates_Item5Right,
				TooltipStates_Item6Right, TooltipStates_Item7Right, TooltipStates_Item8Right
			};

			_textNodes = new List<AbstractTextRendererNode>()
			{
				_item_1txt, _item_2txt, _item_3txt, _item_4txt, _item_5txt, _item_6txt, _item_7txt, _item_8txt
			};
		}

		#endregion

		#region Logic
		
		public void SetRewardsCount(int count, bool left)
		{
			// Both lists hold eight actions, so the side only changes which event family is sent.
			var actions = left ? _stateLeftActions : _stateRightActions;
			// Clamps only the upper end: a count of 12 becomes 8 and selects item_8, while 0 or a
			// negative count passes through unchanged.
			count = Math.Min(count, actions.Count);

			// A count of 3 invokes index 2, which sends item_3_left or item_3_right. A count of 0
			// asks for index -1, where ElementAtOrDefault returns null, and the null-conditional
			// call then sends no event at all.
			actions.ElementAtOrDefault(count-1)?.Invoke();
		}

		public void AttachReward(UiControl rewardIcon, string rewardText, int index)
		{
			// ElementAtOrDefault returns null for an index below 0 or above 7 instead of throwing.
			// For example, index 8 leaves both variables null.
			ContainerNode iconHolder = _iconHolders.ElementAtOrDefault(index);
			AbstractTextRendererNode textNode = _textNodes.ElementAtOrDefault(index);
			
			// An out-of-range index, or a slot whose node lookup came back null, is ignored
			// silently and nothing is attached.
			if (iconHolder == null || textNode == null)
				return;
			
			// Hands the icon control to the slot's placeholder through the SetSingleChild
			// extension. The text is then written directly to the renderer of the matching txt
			// node.
			iconHolder.SetSingleChild(rewardIcon);
			textNode.TextRenderer.Text = rewardText;
		}
		
		#endregion

		#region State Machine

		/// <summary>
		/// Switch to "intro" state on TooltipMilestoneStates StateMachine
		/// </summary>
		public void TooltipMilestoneStates_Intro()
		{
			// Goes to the outer machine, separate from the slot layout events handled by
			// _tooltipStates.
			_tooltipMilestoneStates.StateMachine.SendEvent("intro");
		}

		/// <summary>
		/// Switch to "outro" state on TooltipMilestoneStates StateMachine
		/// </summary>
		public void TooltipMilestoneStates_Outro()
		{
			_tooltipMilestoneStates.StateMachine.SendEvent("outro");
		}

		/// <summary>
		/// Switch to "default" state on TooltipStates StateMachine
		/// </summary>
		public void TooltipStates_Default()
		{
			// Neither action list includes this method, so SetRewardsCount never sends default. A
			// caller must invoke it directly.
			_tooltipStates.StateMachine.SendEvent("default");
		}

		/// <summary>
		/// Switch to "item_1_right" state on TooltipStates StateMachine
		/// </summary>
		public void TooltipStates_Item1Right()
		{
			_tooltipStates.StateMachine.SendEvent("item_1_right");
		}

		/// <summary>
		/// Switch to "item_1_left" state on TooltipStates StateMachine
		/// </summary>
		public void TooltipStates_Item1Left()
		{
			_tooltipStates.StateMachine.SendEvent("item_1_left");
		}

		/// <summary>
		/// Switch to "item_2_right" state on TooltipStates StateMachine
		/// </summary>
		public void TooltipStates_Item2Right()
		{
			_tooltipStates.StateMachine.SendEvent("item_2_right");
		}

		/// <summary>
		/// Switch to "item_2_left" state on TooltipStates StateMachine
		/// </summary>
		public void TooltipStates_Item2Left()
		{
			_tooltipStates.StateMachine.SendEvent("item_2_left");
		}

		/// <summary>
		/// Switch to "item_3_right" state on TooltipStates StateMachine
		/// </summary>
		public void TooltipStates_Item3Right()
		{
			_tooltipStates.StateMachine.SendEvent("item_3_right");
		}

		/// <summary>
		/// Switch to "item_3_left" state on TooltipStates StateMachine
		/// </summary>
		public void TooltipStates_Item3Left()
		{
			_tooltipStates.StateMachine.SendEvent("item_3_left");
		}

		/// <summary>
		/// Switch to "item_4_right" state on TooltipStates StateMachine
		/// </summary>
		public void TooltipStates_Item4Right()
		{
			_tooltipStates.StateMachine.SendEvent("item_4_right");
		}

		/// <summary>
		/// Switch to "item_4_left" state on TooltipStates StateMachine
		/// </summary>
		public void TooltipStates_Item4Left()
		{
			_tooltipStates.StateMachine.SendEvent("item_4_left");
		}

		/// <summary>
		/// Switch to "item_5_right" state on TooltipStates StateMachine
		/// </summary>
		public void TooltipStates_Item5Right()
		{
			_tooltipStates.StateMachine.SendEvent("item_5_right");
		}

		/// <summary>
		/// Switch to "item_5_left" state on TooltipStates StateMachine
		/// </summary>
		public void TooltipStates_Item5Left()
		{
			_tooltipStates.StateMachine.SendEvent("item_5_left");
		}

		/// <summary>
		/// Switch to "item_6_right" state on TooltipStates StateMachine
		/// </summary>
		public void TooltipStates_Item6Right()
		{
			_tooltipStates.StateMachine.SendEvent("item_6_right");
		}

		/// <summary>
		/// Switch to "item_6_left" state on TooltipStates StateMachine
		/// </summary>
		public void TooltipStates_Item6Left()
		{
			_tooltipStates.StateMachine.SendEvent("item_6_left");
		}

		/// <summary>
		/// Switch to "item_7_right" state on TooltipStates StateMachine
		/// </summary>
		public void TooltipStates_Item7Right()
		{
			_tooltipStates.StateMachine.SendEvent("item_7_right");
		}

		/// <summary>
		/// Switch to "item_7_left" state on TooltipStates StateMachine
		/// </summary>
		public void TooltipStates_Item7Left()
		{
			_tooltipStates.StateMachine.SendEvent("item_7_left");
		}

		/// <summary>
		/// Switch to "item_8_right" state on TooltipStates StateMachine
		/// </summary>
		public void TooltipStates_Item8Right()
		{
			_tooltipStates.StateMachine.SendEvent("item_8_right");
		}

		/// <summary>
		/// Switch to "item_8_left" state on TooltipStates StateMachine
		/// </summary>
		public void TooltipStates_Item8Left()
		{
			_tooltipStates.StateMachine.SendEvent("item_8_left");
		}

		#endregion
		
		#region Component Initialization

		protected override void InitializeComponents()
		{
			// Fetch Node References
			_tooltipMilestoneStates = _sceneObject.FindById<ControlNode>("tooltipMilestoneStates");
			// Each lookup starts from the node found before it. The scene must therefore keep
			// tooltipStates nested under tooltipMilestoneStates, with the item containers under
			// tooltipStates.
			_tooltipStates = _tooltipMilestoneStates.FindById<ControlNode>("tooltipStates");
			_item_1 = _tooltipStates.FindById<ContainerNode>("item_1");
			_item_2 = _tooltipStates.FindById<ContainerNode>("item_2");
			_item_3 = _tooltipStates.FindById<ContainerNode>("item_3");
			_item_4 = _tooltipStates.FindById<ContainerNode>("item_4");
			_item_5 = _tooltipStates.FindById<ContainerNode>("item_5");
			_item_6 = _tooltipStates.FindById<ContainerNode>("item_6");
			_item_7 = _tooltipStates.FindById<ContainerNode>("item_7");
			_item_8 = _tooltipStates.FindById<ContainerNode>("item_8");
			// The ids txt and icon_placeholder repeat in every item. Each lookup starts at its own
			// item node so that every field binds to the right slot.
			_item_1txt = _item_1.FindById<MultilineBitmapTextNode>("txt");
			_item_2txt = _item_2.FindById<MultilineBitmapTextNode>("txt");
			_item_3txt = _item_3.FindById<MultilineBitmapTextNode>("txt");
			_item_4txt = _item_4.FindById<MultilineBitmapTextNode>("txt");
			_item_5txt = _item_5.FindById<MultilineBitmapTextNode>("txt");
			_item_6txt = _item_6.FindById<MultilineBitmapTextNode>("txt");
			_item_7txt = _item_7.FindById<MultilineBitmapTextNode>("txt");
			_item_8txt = _item_8.FindById<MultilineBitmapTextNode>("txt");
			_item_1icon_placeholder = _item_1.FindById<ContainerNode>("icon_placeholder");
			_item_2icon_placeholder = _item_2.FindById<ContainerNode>("icon_placeholder");
			_item_3icon_placeholder = _item_3.FindById<ContainerNode>("icon_placeholder");
			_item_4icon_placeholder = _item_4.FindById<ContainerNode>("icon_placeholder");
			_item_5icon_placeholder = _item_5.FindById<ContainerNode>("icon_placeholder");
			_item_6icon_placeholder = _item_6.FindById<ContainerNode>("icon_placeholder");
			_item_7icon_placeholder = _item_7.FindById<ContainerNode>("icon_placeholder");
			_item_8icon_placeholder = _item_8.FindById<ContainerNode>("icon_placeholder");
			// Runs after all the fields are assigned, so the base step already sees the resolved
			// nodes.
			base.InitializeComponents();
		}

		#endregion

		#region State Names

		/// <summary>
		/// The state methods above pass string literals rather than these constants, so a renamed
		/// state must be changed in both places.
		/// </summary>
		public static class States
		{
			public const string Intro = "intro";
			public const string Outro = "outro";
			public const string Default = "default";
			public const string Item1Right = "item_1_right";
			public const string Item1Left = "item_1_left";
			public const string Item2Right = "item_2_right";
			public const string Item2Left = "item_2_left";
			public const string Item3Right = "item_3_right";
			public const string Item3Left = "item_3_left";
			public const string Item4Right = "item_4_right";
			public const string Item4Left = "item_4_left";
			public const string Item5Right = "item_5_right";
			public const string Item5Left = "item_5_left";
			public const string Item6Right = "item_6_right";
			public const string Item6Left = "item_6_left";
			public const string Item7Right = "item_7_right";
			public const string Item7Left = "item_7_left";
			public const string Item8Right = "item_8_right";
			public const string Item8Left = "item_8_left";
		}
		#endregion
	}
}
