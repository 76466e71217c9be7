/*
 * Shows a promotion multiplier as text in a small scene control: InitializeComponents finds the
 * text node under its holder, and SetMultiplier writes the number into it.
 */
using System.Globalization;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.StampCard
{
    [SceneResource("StampCard/StampCardScreen/PromotionMultiplier.object", SceneAspect.Generic)]
    public class StampCardPromotionMultiplierUiControl : UiControl
    {
        protected ControlNode _promotionMultiplierTxt;
        protected MultilineBitmapTextNode _txt;

        public StampCardPromotionMultiplierUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        public void SetMultiplier(double percent)
        {
            // Invariant culture keeps a dot as the decimal separator on every device locale, so
            // 1.5 shows as 1.5 and not 1,5. No percent sign or rounding is added.
            _txt.TextRenderer.Text = percent.ToString(CultureInfo.InvariantCulture);
        }

        protected override void InitializeComponents()
        {
            _promotionMultiplierTxt = _sceneObject.FindById<ControlNode>("promotionMultiplierTxt");
            _txt = _promotionMultiplierTxt.FindById<MultilineBitmapTextNode>("txt");

            base.InitializeComponents();
        }
    }
}
