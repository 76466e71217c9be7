/*
 * A layout element for the vertical line scene resource. At initialization it takes its bounding
 * rectangle from the child node with id "bounds", which InitializeComponents resolves before
 * calling the base.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.History
{
    [SceneResource("CollectiblesCommon/RecentChests/verticalLineElement.object")]
    [NotUniquePerMoment(45)]
    public class CollectiblesHistoryVerticalLineItem : LayoutElementUiControl
    {
        protected ControlNode _bounds;
        public CollectiblesHistoryVerticalLineItem(BoundsLayoutElementNode node) : base(node)
        {
        }
        protected override void OnInitialize()
        {
            base.OnInitialize();
            BoundingRect = _bounds.BoundingRect;
        }


        protected override void InitializeComponents()
        {
            _bounds = _sceneObject.FindById<ControlNode>("bounds");
            base.InitializeComponents();
        }
    }
}
