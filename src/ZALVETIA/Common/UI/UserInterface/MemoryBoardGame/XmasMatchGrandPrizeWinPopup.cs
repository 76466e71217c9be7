/*
 * Backs the grand-prize win popup scene. InitializeComponents finds the collect button and the
 * reward containers under the popup's root node, and a collect click is raised as
 * OnCollectClicked. ItemsHolder and FlyCoinsHolder hand the prize line and the fly-coins container
 * to outside code to fill. Initialize is reachable through IMemoryBoardGameWinPopup, which
 * forwards to the base popup.
 */
using System;
using Monosyne;
using Monosyne.Scene.V3.Core;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Scene.V3;
using Monosyne.Tools.Threading;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.StagesBase;
using Monosyne.Components;
using Monosyne.Tools.Steps;
using Slots.Common.Navigation;
using Slots.Common.Scene.Resources;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UI.UserInterface.MemoryBoardGame
{
    [DynamicSceneResource("XmasMatch/MemoryBoardGame{GrandPrizeWin}Popup/sceneBoardCompletePopup.object")]
    public class XmasMatchGrandPrizeWinPopup : PopupV3Layout<Unit>, IMemoryBoardGameWinPopup, INavigationBackSupport
    {
        #region [Nodes]
        protected ControlNode _sceneBoardCompletePopup;

        protected ButtonNode _collectBtn;

        protected RenderStatesNode _content;

        protected RenderStatesNode _coinsReward;

        protected ControlNode _slot_2_matching;

        protected ControlNode _slot_1_matching;

        protected ContainerNode _flyCoinsHolder;

        protected ContainerNode _coinsScaleReward;

        protected LinearLayoutGroupNode _prizeLine;

        #endregion [Nodes]

        #region [Actions]
        /// <summary>
        /// Raised on each click of the collect button; nothing happens when it has no subscribers.
        /// </summary>
        public event Action OnCollectClicked;

        #endregion [Actions]	
        /// <summary>
        /// Returns the prizeLine group found under coinsScaleReward inside coinsReward.
        /// </summary>
        public LinearLayoutGroupNode ItemsHolder => _prizeLine;

        public ContainerNode FlyCoinsHolder => _flyCoinsHolder;

        public XmasMatchGrandPrizeWinPopup(ContainerNode node)
            : base(node)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _collectBtn.Clicked += () => OnCollectClicked?.Invoke();
        }

        /// <summary>
        /// This is an explicit implementation, so it can be called only through an
        /// IMemoryBoardGameWinPopup reference; it just delegates to the base class's Initialize.
        /// </summary>
        void IMemoryBoardGameWinPopup.Initialize()
        {
            base.Initialize();
        }

        #region [SceneObject nodes API]
        public void CollectBtn_Up()
        {
            _collectBtn.StateMachine.SendEvent(States.Up);
        }

        public static class States
        {
            public const string Up = "up";
        }

        /// <summary>
        /// Every lookup starts from sceneBoardCompletePopup except the last two, which go through
        /// coinsReward and then coinsScaleReward. Those two must stay after the lookups they depend
        /// on.
        /// </summary>
        protected override void InitializeComponents()
        {
            _sceneBoardCompletePopup = _sceneObject.FindById<ControlNode>("sceneBoardCompletePopup");
            _collectBtn = _sceneBoardCompletePopup.FindById<ButtonNode>("CollectBtn");
            _content = _sceneBoardCompletePopup.FindById<RenderStatesNode>("content");
            _coinsReward = _sceneBoardCompletePopup.FindById<RenderStatesNode>("coinsReward");
            _slot_2_matching = _sceneBoardCompletePopup.FindById<ControlNode>("slot_2_matching");
            _slot_1_matching = _sceneBoardCompletePopup.FindById<ControlNode>("slot_1_matching");
            _flyCoinsHolder = _sceneBoardCompletePopup.FindById<ContainerNode>("flyCoinsHolder");
            _coinsScaleReward = _coinsReward.FindById<ContainerNode>("coinsScaleReward");
            _prizeLine = _coinsScaleReward.FindById<LinearLayoutGroupNode>("prizeLine");
            base.InitializeComponents();
        }
        #endregion [SceneObject nodes API]
    }
}
