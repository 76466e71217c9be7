/*
 * Wraps a front board layer scene object from a templated dynamic path; like the back and middle
 * layers, it adds nothing to UiControl and InitializeComponents only calls the base.
 */
using System.Runtime.CompilerServices;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.TreasureHunt.JumpingBoard
{
    [NotUniquePerMoment(2)]
    [DynamicSceneResource(path: "TreasureHunt/Boards/FrontBoard{1}.object")]
    public class FrontLayerUiControl : UiControl
    {
        public FrontLayerUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }
        
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
        }
    }
}
