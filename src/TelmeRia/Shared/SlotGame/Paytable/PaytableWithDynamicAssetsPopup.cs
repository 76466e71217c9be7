/*
 * Paytable popup built from a scene resource whose pages come from a DynamicPaytablePageFactory.
 * InitializeComponents resolves the popup's nodes by id and then calls the base.
 * InitializePaytableData, which needs those nodes, gives the factory its background images, wires
 * the next and previous buttons, and builds a swipe table of the requested page count sized to the
 * pages placeholder. Buttons are enabled and disabled by sending state events to each button's
 * state machine, and explicit disposal also disposes the page factory.
 */
using Monosyne;
using Slots.Common;
using Slots.Common.Screen;
using Monosyne.Scene.Common;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Ext;
using Slots.Common.Scene.Resources;
using Monosyne.Fsm;
using Monosyne.Scene.V3.TransformLoading.Loaders.Processors;
using Monosyne.Scene.V2;
using Slots.Common.ResourceBundles;
using ZALVETIA.Common.UserInterface.Widgets.SwipeTable;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UI.NodeExtensions;
using Monosyne.Models;

namespace TelmeRia.Shared.SlotGame.Paytable
{
	[SceneResource("SlotPaytable/Paytable/scene.object", SceneAspect.Ignore)]
	public class PaytableWithDynamicAssetsPopup : TutorialPopupLayout<DynamicPaytablePageItem, DynamicPaytablePageFactory, Unit>, ZALVETIA.Common.UI.UserInterface.Popups.Paytable.IPaytable, IPaytablePopup
	{
		/// <summary>
		/// Event names for the buttons' state machines: the enable overrides send Up and the
		/// disable overrides send Dis.
		/// </summary>
		public static class States
		{
			public const string Up = "up";
			public const string Dis = "dis";
		}

		/// <summary>
		/// Applied with SetSwipeDuration once the table is built.
		/// </summary>
		private const int SwipeDuration = 0;
		private ScrollControlsBehaviorAggregator _behaviorAggregator;
		protected ProjectionBoundsNode _paytableRoot;
		protected ControlNode _controlNode_background;
		protected ContainerNode _pagesPlaceholder;
		protected ButtonNode _closeBtn;
		protected ButtonNode _nextBtn;
		protected ButtonNode _nexPrev;
		protected SpriteNode _background;
		protected ControlNode _controlNode_backtogame;
		protected ControlNode _controlNode_next;
		protected ControlNode _controlNode_prev;
		protected SpriteNode _backtogame;
		protected SpriteNode _next;
		protected SpriteNode _prev;

		public ControlNode BackgroundControlNode => _controlNode_background;
		public ControlNode NextButtonControlNode => _controlNode_next;
		public ControlNode PrevButtonControlNode => _controlNode_prev;
		public ControlNode BackToGameControlNode => _controlNode_backtogame;

		public TransformModel TransformModelPaytable
		{
			get;
		}

		public PaytableWithDynamicAssetsPopup(ContainerNode node, ScreenManager screenManager, DynamicPaytablePageFactory pageFactory) : base(node, screenManager, pageFactory)
		{
		}

		/// <summary>
		/// Needs InitializeComponents to have run first; each further call adds the click handlers
		/// again, so one click would then invoke each handler more than once.
		/// </summary>
		public void InitializePaytableData(int dynamicPagesCount, System.Collections.Generic.List<SpriteNode> backgroundImages)
		{
			PageFactory.SetBackgroundImages(backgroundImages);
			_nextBtn.Clicked += ClickNextButton;
			_nexPrev.Clicked += ClickPreviousButton;
			_behaviorAggregator = new ScrollControlsBehaviorAggregator(new RewindOneNavigationBehavior(this, dynamicPagesCount));
			// The table is sized to the placeholder's bounding rectangle as it is when this runs,
			// and gets the same page count as the navigation behavior.
			CreateTable<object, DynamicPaytablePageItem>(_behaviorAggregator, _pagesPlaceholder.BoundingRect.Size(), _pagesPlaceholder, dynamicPagesCount);
			SetSwipeDuration(SwipeDuration);
		}

		protected override void EnableNextButton()
		{
			_nextBtn.PostStateMachineEvent(States.Up);
		}

		protected override void DisableNextButton()
		{
			_nextBtn.PostStateMachineEvent(States.Dis);
		}

		protected override void EnablePreviousButton()
		{
			_nexPrev.PostStateMachineEvent(States.Up);
		}

		protected override void DisablePreviousButton()
		{
			_nexPrev.PostStateMachineEvent(States.Dis);
		}

		/// <inheritdoc />
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			// Base disposal always runs; the page factory is disposed only on an explicit Dispose,
			// not on the finalizer path.
			if (disposing == false)
				return;

			PageFactory.Dispose();
		}

		/// <summary>
		/// These public helpers send events directly through StateMachine.SendEvent, while the
		/// overrides above use PostStateMachineEvent.
		/// </summary>
		public void CloseBtn_Up()
		{
			_closeBtn.StateMachine.SendEvent(States.Up);
		}

		public void NextBtn_Up()
		{
			_nextBtn.StateMachine.SendEvent(States.Up);
		}

		public void NextBtn_Dis()
		{
			_nextBtn.StateMachine.SendEvent(States.Dis);
		}

		public void NexPrev_Up()
		{
			_nexPrev.StateMachine.SendEvent(States.Up);
		}

		public void NexPrev_Dis()
		{
			_nexPrev.StateMachine.SendEvent(States.Dis);
		}

		/// <inheritdoc />
		protected override void InitializeComponents()
		{
			// Each lookup searches under a node found by an earlier one, so the order matters and
			// the ids must match those in the scene resource.
			_paytableRoot = _sceneObject.FindById<ProjectionBoundsNode>("paytableRoot");
			_controlNode_background = _paytableRoot.FindById<ControlNode>("controlNode_background");
			_pagesPlaceholder = _paytableRoot.FindById<ContainerNode>("pagesPlaceholder");
			_closeBtn = _paytableRoot.FindById<ButtonNode>("CloseBtn");
			_nextBtn = _paytableRoot.FindById<ButtonNode>("nextBtn");
			_nexPrev = _paytableRoot.FindById<ButtonNode>("nexPrev");
			_background = _controlNode_background.FindById<SpriteNode>("background");
			_controlNode_backtogame = _closeBtn.FindById<ControlNode>("controlNode_backtogame");
			_controlNode_next = _nextBtn.FindById<ControlNode>("controlNode_next");
			_controlNode_prev = _nexPrev.FindById<ControlNode>("controlNode_prev");
			_backtogame = _controlNode_backtogame.FindById<SpriteNode>("backtogame");
			_next = _controlNode_next.FindById<SpriteNode>("next");
			_prev = _controlNode_prev.FindById<SpriteNode>("prev");

			base.InitializeComponents();
		}
	}
}
