/*
 * Popup layout for the recent chests page. It resolves the background, the recent chests node, the
 * close button and the chest item holder. The close button is wired to Close. Holder and
 * HolderParent expose the node where callers place history rows, together with that node's parent.
 */
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.History
{
    [SceneResource("CollectiblesCommon/RecentChests/scene.object")]
    public class CollectiblesHistoryPageUiControl : PopupV3Layout<Unit>
    {
        protected ControlNode _backgroundHolder;
        protected ControlNode _recentChests;
        protected ButtonNode _closeBtn;
        protected ControlNode _chestItemHolder;

        public ContainerNode Holder => _chestItemHolder;
        public AbstractNode HolderParent => _chestItemHolder.Parent;

        public ControlNode BackgroundHolder => _backgroundHolder;

        public CollectiblesHistoryPageUiControl(ContainerNode node) : base(node)
        {
        }
        protected override void OnInitialize()
        {
            base.OnInitialize();
            _closeBtn.Clicked += Close;
        }
        /// <summary>
        /// Returns true on every call, whatever the popup's state.
        /// </summary>
        public override bool OnNavigateBack()
        {
            return true;
        }

        public static class States
        {
            public const string Up = "up";
        }
        public void CloseBtn_Up()
        {
            this._closeBtn.StateMachine.SendEvent("up");
        }
        protected override void InitializeComponents()
        {
            _backgroundHolder = _sceneObject.FindById<ControlNode>("backgroundHolder");
            _recentChests = _sceneObject.FindById<ControlNode>("recentChests");
            _closeBtn = _sceneObject.FindById<ButtonNode>("closeBtn");
            // The id "ChestItemHolder" starts with a capital letter, unlike the other ids. It is
            // searched only under recentChests.
            _chestItemHolder = _recentChests.FindById<ControlNode>("ChestItemHolder");

            base.InitializeComponents();
        }
    }
}
