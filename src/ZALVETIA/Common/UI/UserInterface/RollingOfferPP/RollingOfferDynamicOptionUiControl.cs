using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.RollingOfferPP
{
    /// <summary>
    /// One option of the rolling offer V2 popup, as IRollingOfferV2Popup's option factory makes it;
    /// no part reads any member of it.
    /// </summary>
    public class RollingOfferDynamicOptionUiControl : UiControl
    {
        public RollingOfferDynamicOptionUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }
    }
}
