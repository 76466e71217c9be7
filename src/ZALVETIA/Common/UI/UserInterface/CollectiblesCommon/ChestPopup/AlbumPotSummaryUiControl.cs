/*
 * Wraps a scroll item scene object built from the pot popup items container resource and exposes
 * its linear layout node, found by the id "itemsPlaceholder", through ItemsPlaceholder.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Models;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.ChestPopup
{
    [NotUniquePerMoment(5)]
    [DynamicSceneResource("{CalroVio}/PotPopup/itemsContainer.object", default(SceneAspect))]
    public class AlbumPotSummaryUiControl : ScrollItemUiControl, IDataView<object>
    {
        #region Containers
        protected LinearLayoutGroupNode _itemsPlaceholder; 
        public LinearLayoutGroupNode ItemsPlaceholder
        {
            get
            {
                return _itemsPlaceholder;
            }
        }
        #endregion

        public AlbumPotSummaryUiControl(ContainerNode root) : base(root)
        {

        }

        public void SetData(object model)
        {
        }

        protected override void InitializeComponents()
        {
            // The node is looked up before the base initialization runs, and ItemsPlaceholder
            // returns null until this method has run.
            _itemsPlaceholder = _sceneObject.FindById<LinearLayoutGroupNode>("itemsPlaceholder");

            base.InitializeComponents();
        }
    }
}
