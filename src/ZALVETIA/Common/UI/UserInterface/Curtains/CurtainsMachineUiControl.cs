/*
 * Binds the machine curtain scene from its own resource. The outer left and right layout elements
 * are looked up first, and then the control of the same id inside each one. CurtainSize is taken
 * from the inner left control's bounding rectangle, so it depends on InitializeComponents having
 * assigned that field first.
 */
namespace ZALVETIA.Common.UI.UserInterface.Curtains {
    using Monosyne;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Layout;
    using Slots.Common.Scene.Resources;


    [SceneResource("Lobby/Curtain/curtainsMachine.object")]
    public class CurtainsMachineUiControl : CurtainUiControlBase {
        //Screen Objects

        protected BoundsLayoutElementNode _left;

        protected BoundsLayoutElementNode _right;

        protected ControlNode _leftleft;

        protected ControlNode _rightright;

        //Methods
        #region Properties
        public override Size CurtainSize => (Size)_leftleft.BoundingRect.Size();

        #endregion Properties

        public CurtainsMachineUiControl(AbstractNode root) : base(root) { }

        protected override void InitializeComponents() {
            _left = _sceneObject.FindById<BoundsLayoutElementNode>("left");

            _right = _sceneObject.FindById<BoundsLayoutElementNode>("right");

            _leftleft = _left.FindById<ControlNode>("left");

            _rightright = _right.FindById<ControlNode>("right");


            base.InitializeComponents();
        }
    }
}
