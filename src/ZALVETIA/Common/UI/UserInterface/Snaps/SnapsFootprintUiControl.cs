/*
 * Drives a footprint graphic by sending named events to a state machine on a scene node, and
 * tracks whether the footprints face left or right. Setting Orientation sends the matching
 * resting-state event, while PlayIntroAsync sends the intro event for the current orientation and
 * returns a fixed-length wait. InitializeComponents must run before any event is sent, because it
 * looks up the node those sends use.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Snaps
{
    [NotUniquePerMoment(10)]
    [DynamicSceneResource("Snaps/SidePanel/footPrints.object", SceneAspect.Vertical)]
    public class SnapsFootprintUiControl : UiControl
    {
        private FootprintOrientation _orientation;
        
        #region SceneObject references & definition.
        protected ControlNode _footPrintsStates;
        
        #endregion
        /// <summary>
        /// These strings are the same event names the FootPrintsStates_ methods send as literals.
        /// </summary>
        public static class States
        {
            public const string Left = "left";
            public const string Right = "right";
            public const string LeftIntro = "leftIntro";
            public const string RightIntro = "rightIntro";
        }
        
        public FootprintOrientation Orientation
        {
            get { return _orientation; }
            set
            {
                // If the value is unchanged, no event is sent, so setting the field's starting
                // default sends nothing.
                if (_orientation == value) return;
                
                if (value == FootprintOrientation.Left)
                {
                    FootPrintsStates_Left();
                }
                else
                {
                    FootPrintsStates_Right();
                }
                
                // The new value is stored only after its event is sent; PlayIntroAsync reads it to
                // choose an intro.
                _orientation = value;
            }
        }
        
        public int Height
        {
            get { return BoundingRect.Height; }
        }

        public float YOffset
        {
            get { return TransformModel.PositionY; }
            set { TransformModel.PositionY = value; }
        }
        
        /// <summary>
        /// The intro wait in milliseconds: PlayIntroAsync's task completes 60 ms after the intro
        /// event is sent.
        /// </summary>
        private int FootprintIntroDurationMs = 60;

        public SnapsFootprintUiControl(ContainerNode rootNode) : base(rootNode)
        {
        }

        public Task PlayIntroAsync(CancellationToken token)
        {
            if (_orientation == FootprintOrientation.Left)
            {
                FootPrintsStates_LeftIntro();
            }
            else
            {
                FootPrintsStates_RightIntro();
            }

            // The token is passed through so the wait can be cancelled.
            return GameTimer.Wait(FootprintIntroDurationMs, null, token);
        }

        public void FootPrintsStates_Left()
        {
            _footPrintsStates.StateMachine.SendEvent("left");
        }

        public void FootPrintsStates_Right()
        {
            _footPrintsStates.StateMachine.SendEvent("right");
        }

        public void FootPrintsStates_LeftIntro()
        {
            _footPrintsStates.StateMachine.SendEvent("leftIntro");
        }

        public void FootPrintsStates_RightIntro()
        {
            _footPrintsStates.StateMachine.SendEvent("rightIntro");
        }

        protected override void InitializeComponents()
        {
            // The node id must exist in the loaded scene object, or the event sends above have no
            // node to use.
            _footPrintsStates = _sceneObject.FindById<ControlNode>("footPrintsStates");
            
            base.InitializeComponents();
        }
    }
}
