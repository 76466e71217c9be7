/*
 * Wraps a development scene that exposes its content layout element to callers. Through
 * IChangeOrientationSupport, it reports a fixed Clockwise90 orientation for portrait. The layout
 * element is resolved by id in InitializeComponents, so ContentLayout is null until then.
 */
namespace ZALVETIA.Common.UI.UserInterface.Dev {
    using Monosyne;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Layout;
    using Slots.Common.Scene.Resources;
    using Slots.Common.Screen;
    using Slots.Common.StagesBase;


    [SceneResource("Dev/IPhoneX/scene.object")]
    public class IPhoneXCoverUiControl : UiControl, IChangeOrientationSupport {
        protected BoundsLayoutElementNode _contentLayout;

        public OrientationInPortrait OrientationInPortrait => OrientationInPortrait.Clockwise90;

        public BoundsLayoutElementNode ContentLayout => _contentLayout;


        #region Constructor

        public IPhoneXCoverUiControl(AbstractNode rootNode) : base(rootNode) {
        }

        #endregion

        protected override void InitializeComponents() {
            _contentLayout = _sceneObject.FindById<BoundsLayoutElementNode>("contentLayout");

            base.InitializeComponents();
        }
    }
}
