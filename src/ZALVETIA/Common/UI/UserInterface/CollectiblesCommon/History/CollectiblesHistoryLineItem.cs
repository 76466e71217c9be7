/*
 * A layout element bound to the lineElement scene resource that adds no nodes or behaviour of its
 * own; InitializeComponents only defers to the base class.
 */
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.History
{
    [SceneResource("CollectiblesCommon/RecentChests/lineElement.object")]
    [NotUniquePerMoment(9)]
    public class CollectiblesHistoryLineItem : LayoutElementUiControl
    {
        public CollectiblesHistoryLineItem(BoundsLayoutElementNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
        }
    }
}
