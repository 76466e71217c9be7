/*
 * Represents one page dot for the lobby banner. The banner creates one per message through the
 * control factory, moves its BoundsLayout into the banner's indicator row, and then drives it by
 * sending state events to the Indicator button's state machine: On for the current message and Off
 * for the rest.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.Panels.Mca
{
    /// <summary>
    /// One page dot. Its BoundsLayout gets moved into the banner's indicator row.
    /// </summary>
    [SceneResource("Panels/MCA/sceneBannerIndicator.object")]
    [NotUniquePerMoment(maxInstances: 10)]
    public class MCAIndicatorUiControl : UiControl
    {
        /// <summary>
        /// This is the node the banner reparents and later removes with Dispose mode, so the dot
        /// moves and is freed along with it.
        /// </summary>
        protected BoundsLayoutElementNode _nodeContainer;
        protected ButtonNode _indicator;
        public BoundsLayoutElementNode BoundsLayout => _nodeContainer;

        public MCAIndicatorUiControl(AbstractNode node) : base(node)
        {
        }

        public void Indicator_Up()
        {
            _indicator.StateMachine.SendEvent(States.Up);
        }
        public void Indicator_Off()
        {
            _indicator.StateMachine.SendEvent(States.Off);
        }
        public void Indicator_On()
        {
            _indicator.StateMachine.SendEvent(States.On);
        }
        
        protected override void InitializeComponents()
        {
            _nodeContainer = _sceneObject.FindById<BoundsLayoutElementNode>("NodeContainer");
            // Indicator is found under NodeContainer, so NodeContainer has to be looked up first.
            _indicator = _nodeContainer.FindById<ButtonNode>("Indicator");

            base.InitializeComponents();
        }
        
        #region States

        /// <summary>
        /// These strings are sent as event names to the Indicator button's state machine, so they
        /// match the names used in the dot's scene.
        /// </summary>
        public static class States
        {
            public const string Up = "up";
            public const string Off = "off";
            public const string On = "on";
        }

        #endregion
    }
}
