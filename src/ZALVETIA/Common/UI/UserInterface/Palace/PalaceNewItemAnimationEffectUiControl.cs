using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Palace
{
    /// <summary>
    /// The flame effect of a new-item reveal, which PalaceNewItemAnimationContainerUiControl puts into its flame holder.
    /// </summary>
    public class PalaceNewItemAnimationEffectUiControl : UiControl
    {
        public PalaceNewItemAnimationEffectUiControl(AbstractNode rootNode) : base(rootNode) { }
    }
}
