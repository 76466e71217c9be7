/*
 * Backs the tutorial popup scene: it finds an animation-state node and a close button beneath the
 * tutorial root. It plays the show event whenever the popup opens. Closing first awaits posting
 * the hide event to the same state machine, and only then calls the base Close.
 */
using System;
using Monosyne;
using Monosyne.Scene.Common;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene.Resources;
using Monosyne.Fsm;
using Monosyne.Ext;

namespace ZALVETIA.Common.UI.UserInterface.MemoryBoardGame
{
	[DynamicSceneResource("{GrowingFortunes}/Tutorial/scene.object")]
	public class MemoryBoardGameTutorialPopup : PopupV3Layout<Unit>
	{
		#region [Nodes]
		protected ProjectionBoundsNode _tutorialRoot;

		protected BoundsLayoutElementNode _pagesPlaceholder;

		protected WidgetNode _touchPage;

		protected ControlNode _animStates;

		protected ContainerNode _item_big;

		protected ButtonNode _closeBtn;

		#endregion [Nodes]

		public MemoryBoardGameTutorialPopup(ContainerNode node)
			: base(node)
		{
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();

			// Subscribing here means every opening, not just the first, sends the show event.
			OnOpened += PopupOpened;
		}

		void PopupOpened()
		{
			AnimStates_Show();
		}

		/// <summary>
		/// Because Close is async void, control returns to the caller at the first await.
		/// base.Close runs only after the hide task finishes, and the caller cannot await or catch
		/// that.
		/// </summary>
		public override async void Close()
		{
			await _animStates.PostStateMachineEventAsync(States.Hide);
			base.Close();
		}

		#region [SceneObject nodes API]
		public void AnimStates_Show()
		{
			_animStates.StateMachine.SendEvent(States.Show);
		}

		public void AnimStates_Showed()
		{
			_animStates.StateMachine.SendEvent(States.Showed);
		}

		public void AnimStates_Hide()
		{
			_animStates.StateMachine.SendEvent(States.Hide);
		}

		public void AnimStates_Hidden()
		{
			_animStates.StateMachine.SendEvent(States.Hidden);
		}
		public void CloseBtn_Up()
		{
			_closeBtn.StateMachine.SendEvent(States.Up);
		}

		public static class States
		{
			public const string Show = "show";
			public const string Showed = "showed";
			public const string Hide = "hide";
			public const string Hidden = "hidden";
			public const string Up = "up";
		}

		/// <summary>
		/// Each lookup searches inside the node found on the line before it, so this order has to
		/// be kept.
		/// </summary>
		protected override void InitializeComponents()
		{
			_tutorialRoot = _sceneObject.FindById<ProjectionBoundsNode>("tutorialRoot");
			_pagesPlaceholder = _tutorialRoot.FindById<BoundsLayoutElementNode>("pagesPlaceholder");
			_touchPage = _tutorialRoot.FindById<WidgetNode>("touchPage");
			_animStates = _pagesPlaceholder.FindById<ControlNode>("animStates");
			_item_big = _animStates.FindById<ContainerNode>("item_big");
			_closeBtn = _animStates.FindById<ButtonNode>("CloseBtn");
			base.InitializeComponents();
		}


		#endregion [SceneObject nodes API]
	}
}
