/*
 * Tooltip control with a single container node. InitializeComponents finds that node by id in the
 * scene object, and Container_Show and Container_Hide send "show" and "hide" events to its state
 * machine, which runs the actual transition.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UserInterface.OneConnect
{
    [SceneResourceAttribute("Tooltips/OneWhyConnect/tooltip.object", SceneAspect.V3)]
	public class WhyConnectTooltip : UiControl
	{
        #region States
        
        /// <summary>
        /// Event names understood by the container's state machine.
        /// </summary>
        public static class States {
            public const string Hide = "hide";
            public const string Show = "show";
        }

        #endregion

        #region Fields

        /// <summary>
        /// Assigned in InitializeComponents. The show and hide methods dereference it, so they
        /// depend on that having run.
        /// </summary>
        protected ControlNode	_container;

        #endregion

        #region Initialization

        public WhyConnectTooltip(AbstractNode rootNode) : base(rootNode) { }

        #endregion

        #region Methods

        public void Container_Hide() {
			_container.StateMachine.SendEvent(States.Hide);
		}
		
		public void Container_Show() {
			_container.StateMachine.SendEvent(States.Show);
		}

		#endregion

		#region Interface Methods

		protected override void InitializeComponents() {
			// Looked up before base.InitializeComponents runs.
			_container = _sceneObject.FindById<ControlNode>("container");

			base.InitializeComponents();
		}

		#endregion
	}
}
