using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups.Buy
{
    /// <summary>
    /// The offer of double XP: the triple XP offer's popup on its own scene.
    /// </summary>
    [SceneResource("Popups/PopupsXp/DoubleXpLevelUpFaster.object")]
    public class BuyDoubleXpPopup : BuyTripleXpPopup
    {
        public BuyDoubleXpPopup(ContainerNode node) : base(node)
        {
        }
    }
}
