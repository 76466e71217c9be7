/*
 * Loading overlay with a loader container and a Text node inside it. The container's visibility
 * and the text's visibility are each switched by sending named events to that node's state
 * machine.
 */
using Monosyne.Scene.V3;
using Slots.Common.Analytics;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UserInterface.Overlay {
	[SceneResourceAttribute("Common/Loader/scene.object", SceneAspect.V3)]
	[NotUniquePerMoment(6)]
	public class LoadingOverlayUiControl : UiControl {

		#region States
        
        /// <summary>
        /// Event names. Show and Hide go to the loader container, while HideText and ShowText go to
        /// the Text node.
        /// </summary>
        public static class States {
			public const string Show = "show";
			public const string Hide = "hide";
			public const string HideText = "hide_text";
			public const string ShowText = "show_text";
		}

        #endregion

		#region Fields

		/// <summary>
		/// Both fields are assigned in InitializeComponents. _text is found beneath
		/// _loaderContainer, not at the scene root.
		/// </summary>
		protected ControlNode	_loaderContainer;
		protected ControlNode	_text;

		#endregion

		#region Initialization

		public LoadingOverlayUiControl(AbstractNode abstractNode)
                : base(abstractNode) {}


		#endregion

		#region Methods

		public void LoaderContainer_Show() {
			_loaderContainer.StateMachine.SendEvent(States.Show);
		}
		
		public void LoaderContainer_Hide() {
			_loaderContainer.StateMachine.SendEvent(States.Hide);
		}

		/// <summary>
		/// Affects only the Text node, so the loader can stay visible without its text.
		/// </summary>
		public void Text_HideText() {
			_text.StateMachine.SendEvent(States.HideText);
		}

		public void Text_ShowText() {
			_text.StateMachine.SendEvent(States.ShowText);
		}

		#endregion

		#region Interface Methods

		protected override void InitializeComponents() {
			_loaderContainer = _sceneObject.FindById<ControlNode>("loaderContainer");
			// Depends on _loaderContainer having been found on the line above.
			_text = _loaderContainer.FindById<ControlNode>("Text");

			base.InitializeComponents();
		}

		#endregion
	}
}
