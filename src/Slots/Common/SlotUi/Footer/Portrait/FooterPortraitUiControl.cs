using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.SlotUi.Footer.Landscape;

namespace Slots.Common.SlotUi.Footer.Portrait
{
    /// <summary>
    /// The slot footer scene in portrait: the landscape footer's nodes over the portrait scene.
    /// </summary>
    [SceneResource("SlotFooter/FooterInSlotPortrait/scene.object")]
    public class FooterPortraitUiControl : FooterUiControl
    {
        public FooterPortraitUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }
    }
}
