using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.RollingOfferPP
{
    /// <summary>
    /// The rolling offer's countdown, which IRollingOfferBase.AddTimer puts into the popup;
    /// no part reads any member of it.
    /// </summary>
    public class RollingOfferTimerUiControl : UiControl
    {
        public RollingOfferTimerUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }
    }
}
