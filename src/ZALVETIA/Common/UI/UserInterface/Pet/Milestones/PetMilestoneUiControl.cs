/*
 * Plain control loaded from a scene path with a {coin} placeholder segment. It looks up no nodes
 * of its own.
 */
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Pet.Milestones
{
    [DynamicSceneResource("Pet/RewardIcons/{coin}.object")]
    [NotUniquePerMoment(32)]
    public class PetMilestoneUiControl : UiControl
    {
        public PetMilestoneUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Adds nothing beyond the base component initialization.
        /// </summary>
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
        }
    }
}
