/*
 * A layout element for one chapter icon, built from its scene object. It looks up the iconHolder
 * node and exposes it as IconHodler so that callers can attach icon content to it.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Palace.UpgradeItemsPanel
{
    [NotUniquePerMoment(5)]
    [SceneResource("Palace/UiComponents/chapterIconItem.object")]
    public class PalaceBonusRouleteIconHolder : LayoutElementUiControl
    {
        protected ControlNode _iconHolder;

        public ControlNode IconHodler => _iconHolder;

        public PalaceBonusRouleteIconHolder(BoundsLayoutElementNode rootNode) : base(rootNode) { }

        protected override void InitializeComponents()
        {
            _iconHolder = _sceneObject.FindById<ControlNode>("iconHolder");
            base.InitializeComponents();
        }
    }
}
