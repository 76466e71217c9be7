/*
 * Star store screen that exposes its two item rows as layout group holders, which callers fill
 * with store items. Both rows are found under the "starStore" node.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarStore
{
    [DynamicSceneResource("{RomanRiddle}/StarStore/scene.object", SceneAspect.None)]
    public class StarStoreUiControl : UiControl
    {
        protected ControlNode _mainBack;
        protected ControlNode _starStore;
        protected LinearLayoutGroupNode _itemsHolderBottom;
        protected LinearLayoutGroupNode _itemsHolderTop;

        /// <summary>
        /// Both rows are stored as LinearLayoutGroupNode but exposed as the base type
        /// AbstractLayoutGroupNode.
        /// </summary>
        public AbstractLayoutGroupNode TopHolder { get { return _itemsHolderTop; } }
        public AbstractLayoutGroupNode BottomHolder { get { return _itemsHolderBottom; } }

        public StarStoreUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            _mainBack = _sceneObject.FindById<ControlNode>("mainBack");
            _starStore = _sceneObject.FindById<ControlNode>("starStore");
            // Both row lookups are made from starStore, so that node must be found first.
            _itemsHolderBottom = _starStore.FindById<LinearLayoutGroupNode>("itemsHolderBottom");
            _itemsHolderTop = _starStore.FindById<LinearLayoutGroupNode>("itemsHolderTop");
            base.InitializeComponents();
        }
    }
}
