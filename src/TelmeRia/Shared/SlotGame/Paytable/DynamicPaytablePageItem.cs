using Monosyne.Scene.V3;
using Slots.Common.Models;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;

namespace TelmeRia.Shared.SlotGame.Paytable
{
    /// <summary>
    /// One page of the paytable with dynamic assets; the swipe table holds several at once. Its content is the
    /// background image the page factory puts in its placeholder, so the model is ignored.
    /// </summary>
    [SceneResource("SlotPaytable/Paytable/page.object"), NotUniquePerMoment]
    public class DynamicPaytablePageItem : ScrollItemUiControl, IDataView<object>
    {
        protected ControlNode _placeholderPage;

        public DynamicPaytablePageItem(ContainerNode root) : base(root)
        {
        }

        public ContainerNode PlaceholderPage => _placeholderPage;

        public void SetData(object model)
        {
        }

        protected override void InitializeComponents()
        {
            _placeholderPage = _sceneObject.FindById<ControlNode>("placeholderPage");

            base.InitializeComponents();
        }
    }
}
