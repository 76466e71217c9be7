/*
 * Drives a popup scene with three selectable item holders. InitializeComponents first looks up the
 * scene's nodes by id. OnInitialize then collects the three item placeholders and turns button
 * clicks and named animation events into index-carrying events for outside listeners. The public
 * transition methods each send one state event to a node's state machine, so a caller sequences
 * the animation by calling them in turn. SuperWinMiniGameCloseResult is the popup's result type,
 * and SuperWinPrizeItemUiControl drives one item scene the same way through its own button node.
 */
using System;
using System.Collections.Generic;
using Slots.Common.Scene.Resources;
using Monosyne.Fsm;
using Monosyne.Fsm.FsmStates;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common;

namespace ZALVETIA.Common.UI.Model.SuperWin
{
	[SceneResource("SuperWin/BonusGame/scene.object", SceneAspect.Content)]
	public class SuperWinGamePopupSceneUiControl : PopupV3Layout<SuperWinMiniGameCloseResult>
	{
		#region States
		
		/// <summary>
		/// These strings are what the scene's state machines receive, so changing one changes which
		/// state is requested.
		/// </summary>
		public static class States
		{
			public const string Idle1 = "idle1";
			public const string Hide1 = "hide1";
			public const string Up = "up";
			public const string Empty = "empty";
			public const string Anim = "anim";
			public const string Show = "show";
			public const string Hide = "hide";
		}
		
		#endregion
		
		#region Hierarchy declaration
		
		/// <summary>
		/// Assigned in InitializeComponents from the scene object by node id.
		/// </summary>
		protected ControlNode _pickYourGift;

		protected ButtonNode _itemHolder_1;

		protected ButtonNode _itemHolder_0;

		protected ButtonNode _itemHolder_2;

		protected ControlNode _coinSplash_0;

		protected ControlNode _coinSplash_1;

		protected ControlNode _coinSplash_2;

		protected ControlNode _animationsEvents;

		/// <summary>
		/// Each is found inside its own holder, since all three placeholders share the id
		/// ItemPlaceholder.
		/// </summary>
		protected ContainerNode _itemHolder_1ItemPlaceholder;

		protected ContainerNode _itemHolder_0ItemPlaceholder;

		protected ContainerNode _itemHolder_2ItemPlaceholder;

		#endregion
		
		/// <summary>
		/// Raised with 0, 1 or 2 for the holder clicked.
		/// </summary>
		public event Action<int> ItemClickedEvent;
		/// <summary>
		/// Raised with N when the animation event appear_N fires.
		/// </summary>
		public event Action<int> PresentAppearEvent;
		/// <summary>
		/// Raised when the initEnd animation event fires.
		/// </summary>
		public event Action AnimationEndEvent;

		public AbstractNode PickYourGiftSignObject => _pickYourGift;

		/// <summary>
		/// After OnInitialize it holds placeholders 0, 1 and 2 in that order, so a list index
		/// equals the index passed to ItemClickedEvent and PresentAppearEvent; it is empty before
		/// then.
		/// </summary>
		public List<AbstractNode> ItemHolderList { get; } = new List<AbstractNode>();

		public SuperWinGamePopupSceneUiControl(ContainerNode node) : base(node)
		{
		}

		/// <summary>
		/// Uses the fields set by InitializeComponents, so those lookups must already have run.
		/// </summary>
		protected override void OnInitialize()
		{
			base.OnInitialize();
			
			// Added by index rather than by field order, to keep list positions aligned with event
			// indices.
			ItemHolderList.Add(_itemHolder_0ItemPlaceholder);
			ItemHolderList.Add(_itemHolder_1ItemPlaceholder);
			ItemHolderList.Add(_itemHolder_2ItemPlaceholder);

			// Each lambda passes a fixed index, and the null-conditional call skips raising when
			// nobody is subscribed.
			_itemHolder_0.Clicked += () => ItemClickedEvent?.Invoke(0);
			_itemHolder_1.Clicked += () => ItemClickedEvent?.Invoke(1);
			_itemHolder_2.Clicked += () => ItemClickedEvent?.Invoke(2);

			// Filters on the AnimationsEvents node map named animation events to the same indices
			// as the holders.
			_animationsEvents.EventFilters.Add(new EventFilterByEventName("appear_0", () => PresentAppearEvent?.Invoke(0)));
			_animationsEvents.EventFilters.Add(new EventFilterByEventName("appear_1", () => PresentAppearEvent?.Invoke(1)));
			_animationsEvents.EventFilters.Add(new EventFilterByEventName("appear_2", () => PresentAppearEvent?.Invoke(2)));
			_animationsEvents.EventFilters.Add(new EventFilterByEventName("initEnd", () => AnimationEndEvent?.Invoke()));
		}

		/// <summary>
		/// Returns true unconditionally, whatever the popup's state.
		/// </summary>
		public override bool OnNavigateBack()
		{
			return true;
		}

		#region Transitions
		
		/// <summary>
		/// Each transition sends one event without checking the current state; the scene's state
		/// machine decides what follows.
		/// </summary>
		public void PickYourGift_Idle1()
		{
			_pickYourGift.StateMachine.SendEvent(States.Idle1);
		}
		public void PickYourGift_Hide1()
		{
			_pickYourGift.StateMachine.SendEvent(States.Hide1);
		}

		public void ItemHolder1_Up()
		{
			_itemHolder_1.StateMachine.SendEvent(States.Up);
		}

		public void ItemHolder0_Up()
		{
			_itemHolder_0.StateMachine.SendEvent(States.Up);
		}

		public void ItemHolder2_Up()
		{
			_itemHolder_2.StateMachine.SendEvent(States.Up);
		}

		public void CoinSplash0_Empty()
		{
			_coinSplash_0.StateMachine.SendEvent(States.Empty);
		}
		public void CoinSplash0_Anim()
		{
			_coinSplash_0.StateMachine.SendEvent(States.Anim);
		}
		public void CoinSplash1_Empty()
		{
			_coinSplash_1.StateMachine.SendEvent(States.Empty);
		}
		public void CoinSplash1_Anim()
		{
			_coinSplash_1.StateMachine.SendEvent(States.Anim);
		}
		public void CoinSplash2_Empty()
		{
			_coinSplash_2.StateMachine.SendEvent(States.Empty);
		}
		public void CoinSplash2_Anim()
		{
			_coinSplash_2.StateMachine.SendEvent(States.Anim);
		}

		public void AnimationsEvents_Show()
		{
			_animationsEvents.StateMachine.SendEvent(States.Show);
		}
		public void AnimationsEvents_Hide()
		{
			_animationsEvents.StateMachine.SendEvent(States.Hide);
		}

		#endregion

		/// <summary>
		/// Holders are found before their placeholders, which are searched for beneath them, and
		/// the base call comes after all fields are set.
		/// </summary>
		protected override void InitializeComponents()
		{
			_pickYourGift = _sceneObject.FindById<ControlNode>("PickYourGift");
			_itemHolder_1 = _sceneObject.FindById<ButtonNode>("ItemHolder_1");
			_itemHolder_0 = _sceneObject.FindById<ButtonNode>("ItemHolder_0");
			_itemHolder_2 = _sceneObject.FindById<ButtonNode>("ItemHolder_2");
			_coinSplash_0 = _sceneObject.FindById<ControlNode>("CoinSplash_0");
			_coinSplash_1 = _sceneObject.FindById<ControlNode>("CoinSplash_1");
			_coinSplash_2 = _sceneObject.FindById<ControlNode>("CoinSplash_2");
			_animationsEvents = _sceneObject.FindById<ControlNode>("AnimationsEvents");
			_itemHolder_1ItemPlaceholder = _itemHolder_1.FindById<ContainerNode>("ItemPlaceholder");
			_itemHolder_0ItemPlaceholder = _itemHolder_0.FindById<ContainerNode>("ItemPlaceholder");
			_itemHolder_2ItemPlaceholder = _itemHolder_2.FindById<ContainerNode>("ItemPlaceholder");

			base.InitializeComponents();
		}
	}
	
	/// <summary>
	/// Close result; a null Exception means the mini game finished without error.
	/// </summary>
	public class SuperWinMiniGameCloseResult
	{
		public Exception Exception { get; set; }
		
		/// <summary>
		/// True exactly when an exception was recorded.
		/// </summary>
		public bool IsFailed => Exception != null;
	}
	
	[NotUniquePerMoment(3), DynamicSceneResource("SuperWin/BonusGame/item_{2}.object", SceneAspect.Content)]
	public class SuperWinPrizeItemUiControl : Slots.Common.Screen.UiControl
	{
		public static class States
		{
			public const string Empty = "empty";
			public const string Static = "static";
			public const string Win = "win";
			public const string Idle = "idle";
			public const string Appear = "appear";
			public const string Lose = "lose";
			public const string Up = "up";
			public const string Down = "down";
		}
		
		#region Hierarchy declaration
		
		/// <summary>
		/// Root control of the item scene; its state machine receives every transition below.
		/// </summary>
		protected ControlNode _button;

		/// <summary>
		/// Found beneath _button and exposed as PrizeLine.
		/// </summary>
		protected LinearLayoutGroupNode _prizeLine;

		#endregion
		
		public LinearLayoutGroupNode PrizeLine => _prizeLine;
		public AbstractNode ItemObject => _button;

		public SuperWinPrizeItemUiControl(AbstractNode rootNode) : base(rootNode)
		{
		}

		#region Transitions
		
		public void Button_Empty()
		{
			_button.StateMachine.SendEvent(States.Empty);
		}
		public void Button_Static()
		{
			_button.StateMachine.SendEvent(States.Static);
		}
		public void Button_Win()
		{
			_button.StateMachine.SendEvent(States.Win);
		}
		public void Button_Idle()
		{
			_button.StateMachine.SendEvent(States.Idle);
		}
		public void Button_Appear()
		{
			_button.StateMachine.SendEvent(States.Appear);
		}
		public void Button_Lose()
		{
			_button.StateMachine.SendEvent(States.Lose);
		}
		public void Button_Up()
		{
			_button.StateMachine.SendEvent(States.Up);
		}
		public void Button_Down()
		{
			_button.StateMachine.SendEvent(States.Down);
		}

		#endregion

		protected override void InitializeComponents()
		{
			// The button is found first because prizeLine is looked up inside it.
			_button = _sceneObject.FindById<ControlNode>("button");
			_prizeLine = _button.FindById<LinearLayoutGroupNode>("prizeLine");

			base.InitializeComponents();
		}
	}

}
