/*
 * Binds a plain benefit icon layout element with no behaviour of its own; InitializeComponents
 * only defers to the base class.
 */
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.BenefitIcons.PlainIcons
{
    /// <summary>
    /// The maxInstances argument sets this control's limit to 50.
    /// </summary>
    [NotUniquePerMoment(maxInstances: 50)]
    [DynamicSceneResource("{UnifiedBenefitIcons}/{CommonIcons}{Standard}/{coin}.object", SceneAspect.None)]
    public class PlainBenefitIconUiControl : LayoutElementUiControl
    {
        public PlainBenefitIconUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
        }
    }
}
