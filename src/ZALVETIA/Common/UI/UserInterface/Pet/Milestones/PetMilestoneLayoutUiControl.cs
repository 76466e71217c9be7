/*
 * Layout-element control loaded from a scene path that contains a {redBox} placeholder segment. It
 * looks up no nodes of its own.
 */
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Pet.Milestones
{
    [DynamicSceneResource("Pet/RewardIcons/{redBox}LE.object")]
    [NotUniquePerMoment(8)]
    public class PetMilestoneLayoutUiControl : LayoutElementUiControl
    {
        public PetMilestoneLayoutUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Adds no node lookups and only runs the base initialization.
        /// </summary>
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
        }
    }
}
