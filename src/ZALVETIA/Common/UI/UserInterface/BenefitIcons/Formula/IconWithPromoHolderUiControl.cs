/*
 * Wraps a layout group that holds icons and a ribbon text node that shows a multiplier.
 * InitializeComponents finds both nodes by id, so AttachIcon and SetMultiplier work only after it
 * has run.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Screen;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.BenefitIcons.Formula {
    [NotUniquePerMoment(20)]
    [DynamicSceneResource("UnifiedBenefitIcons/Formula{Standard}/iconWithPromoHolder.object")]
    public class IconWithPromoHolderUiControl : LayoutElementUiControl {
        protected LinearLayoutGroupNode _benefitHolder;
        protected BitmapTextNode _ribbonText;

        public IconWithPromoHolderUiControl(BoundsLayoutElementNode rootNode) : base(rootNode) {
        }

        /// <summary>
        /// Each call adds one more icon as a child of the group, and the group handles its
        /// placement.
        /// </summary>
        public void AttachIcon(LayoutElementUiControlBase icon) {
            _benefitHolder.AddLayoutElementAsChild(icon);
        }

        public void SetMultiplier(double multiplier) {
            // double.ToString uses the current culture, so 1.5 may show as "1,5" and 2.0 shows as
            // "2".
            _ribbonText.TextRenderer.Text = multiplier.ToString();
        }

        protected override void InitializeComponents() {
            _benefitHolder = _sceneObject.FindById<LinearLayoutGroupNode>("BenefitHolder");
            _ribbonText = _sceneObject.FindById<BitmapTextNode>("ribbonText");
            base.InitializeComponents();
        }
    }
}
