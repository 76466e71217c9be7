/*
 * Wraps a middle board layer scene object from a templated dynamic path; it has no fields or
 * logic, so all construction and setup happen in the UiControl base.
 */
using System.Runtime.CompilerServices;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.TreasureHunt.JumpingBoard
{
    [NotUniquePerMoment(2)]
    [DynamicSceneResource(path: "TreasureHunt/Boards/MiddleBoard{1}.object")]
    public class MiddleLayerUiControl : UiControl
    {
        public MiddleLayerUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
        }
    }
}
