/*
 * Wraps a back board layer scene object, loaded from a templated dynamic path, as a UiControl that
 * adds no members of its own and leaves all setup to its base class.
 */
using System.Runtime.CompilerServices;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.TreasureHunt.JumpingBoard
{
    [NotUniquePerMoment(3)]
    [DynamicSceneResource(path: "TreasureHunt/Boards/BackBoard{1}.object")]
    public class BackLayerUiControl : UiControl
    {
        public BackLayerUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }
        
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
        }
    }
}
