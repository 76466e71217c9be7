/*
 * Wraps the tutorial page-indicator scene: it looks up the previous and next buttons and a pages
 * node by id, exposes them, and drives each node's state machine with fixed event strings. Callers
 * pick one of three pages and set each arrow button to up or disabled.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Resources;
using Monosyne.Scene.V3.Widgets;

using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Palace.Tutorial
{
	[DynamicSceneResource("Palace/Tutorial/pages{Three}.object")]
	public class PalaceTutorialPagesIndicatorUiControl : UiControl
	{
		#region States

		public static class States
		{
			public const string Up = "up";
			public const string Dis = "dis";

			/// <summary>
			/// The send methods below pass literal strings equal to these values, so renaming a
			/// constant alone does not change the events sent.
			/// </summary>
			public const string Page0 = "page0";
			public const string Page1 = "page1";
			public const string Page2 = "page2";
		}

		#endregion

		#region Components

		protected ButtonNode _prevBtn;
		protected ButtonNode _nextBtn;

		protected ControlNode _pages;

		public ControlNode Pages
		{
			get { return _pages; }
		}

		public ButtonNode NextBtn { get { return _nextBtn; } }
		public ButtonNode PrevBtn { get { return _prevBtn; } }

		#endregion

		public PalaceTutorialPagesIndicatorUiControl(ContainerNode root)
			: base(root)
		{
		}

		public void PrevBtn_Up()
		{
			_prevBtn.StateMachine.SendEvent("up");
		}

		public void PrevBtn_Dis()
		{
			_prevBtn.StateMachine.SendEvent("dis");
		}

		public void NextBtn_Up()
		{
			_nextBtn.StateMachine.SendEvent("up");
		}

		public void NextBtn_Dis()
		{
			_nextBtn.StateMachine.SendEvent("dis");
		}

		public void Pages_Page0()
		{
			_pages.StateMachine.SendEvent("page0");
		}

		public void Pages_Page1()
		{
			_pages.StateMachine.SendEvent("page1");
		}

		public void Pages_Page2()
		{
			_pages.StateMachine.SendEvent("page2");
		}

		protected override void InitializeComponents()
		{
			// The scene must hold these ids, and the send methods use these fields, so call them
			// only after this runs.
			_prevBtn = _sceneObject.FindById<ButtonNode>("prevBtn");
			_nextBtn = _sceneObject.FindById<ButtonNode>("nextBtn");
			_pages = _sceneObject.FindById<ControlNode>("pages");

			base.InitializeComponents();
		}
	}
}
