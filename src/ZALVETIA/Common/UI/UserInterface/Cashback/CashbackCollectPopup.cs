/*
 * Shows the cashback amount in a popup and returns which of its two buttons was pressed.
 * InitializeComponents looks up every node by id; only then can the other members run, since each
 * one uses these fields. OnInitialize wires the buttons and plays the show state. Initialize then
 * sets the amount and picks the content, text and button layouts by sending events to each node's
 * state machine. Closing through the collect button yields false and closing through the
 * reactivate button yields true.
 */
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.API.Model.Cashback;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UserInterface;
using ZALVETIA.Common.UserInterface.Popups;

namespace ZALVETIA.Common.UI.UserInterface.Cashback
{
	[SceneResource("Cashback/CollectPopup/scene.object", SceneAspect.NET)]
	public class CashbackCollectPopup : PopupV3<bool>
	{
		protected ControlNode _cashBack;
		protected ControlNode _cashBackContent;
		protected ControlNode _buttonsContainer;
		protected BitmapTextNode _cashbackValue;
		protected ControlNode _regular;
		protected ContainerNode _leprechaun;
		protected ButtonNode _collectBtn;
		protected ButtonNode _reactivateBtn;
		protected ControlNode _textContainer;

		public CashbackCollectPopup(ContainerNode node) : base(node)
		{
		}

		/// <summary>
		/// Picks the layout by sending events: the type chooses the content variant and the flag
		/// chooses the buttons and text. For example, Rank with needShowReactivateButton true sends
		/// regular, max_win, collect_and_reactivate and collect.
		/// </summary>
		public void Initialize(CashbackType type, long coinsAmount, bool needShowReactivateButton)
		{
			// The amount text is set the same way for every type.
			_cashbackValue.TextRenderer.Text = coinsAmount.ToCommaSeparatedString();
			
			switch (type)
			{
				case CashbackType.PayBack:
					CashBackContent_Regular();
					Regular_PayBack();
					break;
				case CashbackType.Rank:
					CashBackContent_Regular();
					Regular_MaxWin();
					break;
				case CashbackType.Rake:
					CashBackContent_Regular();
					Regular_XlWins();
					break;
				// The Leprechaun branch sends no event to _regular, so the PayBack, MaxWin or
				// XlWins sub-state is left as it was.
				case CashbackType.Leprechaun:
					CashBackContent_Leprechaun();
					break;
				// Any type not listed above gets the same layout as PayBack.
				default:
					CashBackContent_Regular();
					Regular_PayBack();
					break;
			}
			
			// One flag drives two nodes, so the button layout and the text under it always change
			// together.
			if (needShowReactivateButton)
			{
				ButtonsContainer_CollectAndReactivate();
				TextContainer_Collect();
			}
			else
			{
				ButtonsContainer_Collect();
				TextContainer_Enjoy();
			}
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			// The bool passed to Close is the popup's result: false means collect only, true means
			// reactivate.
			_collectBtn.Clicked += () => Close(false);
			_reactivateBtn.Clicked += () => Close(true);
			CashBack_Show();
		}

		/// <summary>
		/// Event names passed to SendEvent on the nodes' state machines; several nodes share names
		/// such as collect and up.
		/// </summary>
		public static class States
		{
			public const string Hide = "hide";
			public const string Show = "show";
			public const string Regular = "regular";
			public const string Leprechaun = "leprechaun";
			public const string PayBack = "pay_back";
			public const string MaxWin = "max_win";
			public const string XlWins = "xl_wins";
			public const string Collect = "collect";
			public const string Enjoy = "enjoy";
			public const string CollectAndReactivate = "collect_and_reactivate";
			public const string Up = "up";
			public const string Up1 = "up1";
		}

		/// <summary>
		/// Each helper sends a single named event to one node's state machine, so it works only
		/// after InitializeComponents has filled the fields.
		/// </summary>
		public void CashBack_Hide() => _cashBack.StateMachine.SendEvent(States.Hide);
		public void CashBack_Show() => _cashBack.StateMachine.SendEvent(States.Show);
		public void CashBackContent_Regular() => _cashBackContent.StateMachine.SendEvent(States.Regular);
		public void CashBackContent_Leprechaun() => _cashBackContent.StateMachine.SendEvent(States.Leprechaun);
		public void Regular_PayBack() => _regular.StateMachine.SendEvent(States.PayBack);
		public void Regular_MaxWin() => _regular.StateMachine.SendEvent(States.MaxWin);
		public void Regular_XlWins() => _regular.StateMachine.SendEvent(States.XlWins);
		public void TextContainer_Collect() => _textContainer.StateMachine.SendEvent(States.Collect);
		public void TextContainer_Enjoy() => _textContainer.StateMachine.SendEvent(States.Enjoy);
		public void ButtonsContainer_CollectAndReactivate() => _buttonsContainer.StateMachine.SendEvent(States.CollectAndReactivate);
		public void ButtonsContainer_Collect() => _buttonsContainer.StateMachine.SendEvent(States.Collect);
		public void CollectBtn_Up() => _collectBtn.StateMachine.SendEvent(States.Up);
		public void CollectBtn_Up1() => _collectBtn.StateMachine.SendEvent(States.Up1);
		public void ReactivateBtn_Up() => _reactivateBtn.StateMachine.SendEvent(States.Up);

		/// <summary>
		/// Searches are nested, so an id only has to be unique under its parent node; textContainer
		/// is found under regular, not under the popup root. The fields are filled before
		/// base.InitializeComponents runs.
		/// </summary>
		protected override void InitializeComponents()
		{
			_cashBack = _sceneObject.FindById<ControlNode>("cashBack");
			_cashBackContent = _cashBack.FindById<ControlNode>("cashBackContent");
			_buttonsContainer = _cashBack.FindById<ControlNode>("buttonsContainer");
			_cashbackValue = _cashBack.FindById<BitmapTextNode>("cashbackValue");
			_regular = _cashBackContent.FindById<ControlNode>("regular");
			_leprechaun = _cashBackContent.FindById<ContainerNode>("leprechaun");
			_collectBtn = _buttonsContainer.FindById<ButtonNode>("collectBtn");
			_reactivateBtn = _buttonsContainer.FindById<ButtonNode>("reactivateBtn");
			_textContainer = _regular.FindById<ControlNode>("textContainer");
			base.InitializeComponents();
		}		
	}
}
