using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.PowerItem
{
    /// <summary>
    /// Base of a collectibles feature's power item walkthrough, as ICollectiblesControlFactory gives it.
    /// </summary>
    public abstract class AlbumPowerItemWalkthroughUiControlBase : UiControl
    {
        protected AlbumPowerItemWalkthroughUiControlBase(AbstractNode rootNode) : base(rootNode)
        {
        }
    }
}
