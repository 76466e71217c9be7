/*
 * Binds the lobby curtain scene. It finds the left and right layout elements, then the control
 * with the same id inside each. CurtainSize is the bounding rectangle size of the inner left
 * control, converted to Size. Because that control is assigned in InitializeComponents,
 * CurtainSize can only be read after that method has run.
 */
namespace ZALVETIA.Common.UI.UserInterface.Curtains {
    using Monosyne;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Layout;
    using Slots.Common.Scene.Resources;


    [SceneResource("Lobby/Curtain/curtainsLobby.object")]
    public class CurtainsLobbyUiControl : CurtainUiControlBase {
        //Screen Objects

        protected BoundsLayoutElementNode _left;

        protected BoundsLayoutElementNode _right;

        protected ControlNode _leftleft;

        protected ControlNode _rightright;

        //Methods
        #region Properties
        public override Size CurtainSize => (Size)_leftleft.BoundingRect.Size();

        #endregion Properties

        public CurtainsLobbyUiControl(AbstractNode root) : base(root) { }

        protected override void InitializeComponents() {
            _left = _sceneObject.FindById<BoundsLayoutElementNode>("left");

            _right = _sceneObject.FindById<BoundsLayoutElementNode>("right");

            _leftleft = _left.FindById<ControlNode>("left");

            _rightright = _right.FindById<ControlNode>("right");


            base.InitializeComponents();
        }
    }
}
