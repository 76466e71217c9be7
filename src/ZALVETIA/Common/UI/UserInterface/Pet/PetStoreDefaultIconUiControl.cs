/*
 * Loads the default pet store icon scene and adds no behaviour of its own.
 * PetStoreIconUiControl.SetStoreIcon places an instance of it into the shop holder.
 */
using Monosyne.Scene.V3;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.Pet
{
    [SceneResource("PetCommon/WashMeIndicator/PetStoreIcon.object")]
    public class PetStoreDefaultIconUiControl : UiControl
    {
        public PetStoreDefaultIconUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
        }
    }
}
