/*
 * Places icons inside a single linear layout group that InitializeComponents finds by id in the
 * scene object.
 */
using Monosyne.Scene.V3.Layout;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.BenefitIcons.Formula {
    [NotUniquePerMoment(32)]
    [DynamicSceneResource("UnifiedBenefitIcons/Formula{Standard}/benefitWithRightTextHolder.object")]
    public class IconWithRightTextHolderUiControl : LayoutElementUiControl {
        protected LinearLayoutGroupNode _benefitHolder;

        public IconWithRightTextHolderUiControl(BoundsLayoutElementNode rootNode) : base(rootNode) {
        }

        /// <summary>
        /// Call this only after InitializeComponents has assigned _benefitHolder, because an
        /// earlier call dereferences a null field.
        /// </summary>
        public void AttachIcon(LayoutElementUiControlBase icon) {
            _benefitHolder.AddLayoutElementAsChild(icon);
        }

        protected override void InitializeComponents() {
            _benefitHolder = _sceneObject.FindById<LinearLayoutGroupNode>("BenefitHolder");
            base.InitializeComponents();
        }
    }
}
