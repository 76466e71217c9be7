using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.BenefitIcons
{
    /// <summary>
    /// The row of benefit icons a payment page or popup places in its benefits holder; the benefit
    /// icons controller fills it.
    /// </summary>
    public class BenefitIconsUiControl : UiControl
    {
        public BenefitIconsUiControl(AbstractNode root) : base(root)
        {
        }
    }
}
