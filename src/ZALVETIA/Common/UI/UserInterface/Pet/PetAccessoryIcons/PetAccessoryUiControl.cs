/*
 * Plain control loaded from a scene path with a {1} placeholder segment. It adds no node lookups
 * beyond the base initialization.
 */
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Pet.PetAccessoryIcons
{
    [DynamicSceneResource("BenefitIcons/Icons/PetAccessory{1}Big.object")]
    public class PetAccessoryUiControl : UiControl
    {
        public PetAccessoryUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
        }
    }
}
