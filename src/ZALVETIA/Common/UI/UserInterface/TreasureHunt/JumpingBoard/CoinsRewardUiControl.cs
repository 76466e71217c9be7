/*
 * Wraps the coin reward scene object, loaded from a fixed path rather than a templated one, as a
 * UiControl with nothing beyond its constructor and a pass-through InitializeComponents.
 */
using System.Runtime.CompilerServices;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.TreasureHunt.JumpingBoard
{
    [NotUniquePerMoment(24)]
    [SceneResource(path: "TreasureHunt/Boards/Coin.object")]
    public class CoinsRewardUiControl : UiControl
    {
        public CoinsRewardUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }
        
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
        }
    }
}
