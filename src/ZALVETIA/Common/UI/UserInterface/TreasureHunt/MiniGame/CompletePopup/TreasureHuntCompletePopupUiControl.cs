/*
 * Backs the treasure hunt completion popup. It finds the popup's scale container, panel,
 * background, collect button and prize line, and exposes the prize line and panel so other code
 * can add rewards and coin animations. PostInitialize picks one of six background boards from the
 * guardian type, and the collect button disables itself on click before raising
 * OnCollectBtnClicked. The other methods send show, hide, board and button events to the matching
 * state machines without waiting.
 */
using System;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.GuardianGame;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Ext;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UI.UserInterface.TreasureHunt.MiniGame.CompletePopup
{
    [SceneResource(path         : "TreasureHunt/MiniGameCompletePopup/scene.object")]
    public class TreasureHuntCompletePopupUiControl : PopupV3Layout
        <Monosyne.Unit>
    {
        public TreasureHuntCompletePopupUiControl(ContainerNode node) : base(node)
        {
        }

        public static class States
        {
            public const string Show = "show";
            public const string Hide = "hide";
            public const string Board1 = "board_1";
            public const string Board2 = "board_2";
            public const string Board3 = "board_3";
            public const string Board4 = "board_4";
            public const string Board5 = "board_5";
            public const string Board6 = "board_6";
            public const string Up = "up";
            public const string Dis = "dis";
        }
        
        protected BoundsLayoutElementNode _scaleContainer;
        
        protected ControlNode _popup;
        
        protected ControlNode _bg;
        
        protected ButtonNode _collectBtn;
        
        protected LinearLayoutGroupNode _prizeLine;

        /// <summary>
        /// Exposes internal nodes as holders for content added from outside; both are null until
        /// InitializeComponents has run.
        /// </summary>
        public LinearLayoutGroupNode RewardHolder => _prizeLine;

        public ContainerNode CoinsAnimationHolder => _popup;

        /// <summary>
        /// Raised from the collect button handler; with no subscriber, the click still disables the
        /// button.
        /// </summary>
        public event Action OnCollectBtnClicked;
        
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Subscribed in OnInitialize, so _collectBtn must already be resolved; setting
            // Disabled before invoking means handlers already see the button disabled.
            _collectBtn.Clicked += () =>
            {
                _collectBtn.Disabled = true;
                OnCollectBtnClicked?.Invoke();
            };
        }
        
        /// <summary>
        /// Maps each of six guardian types to its board event, for example Shark to board_3; any
        /// other value leaves the background state unchanged.
        /// </summary>
        public void PostInitialize(GuardianNameType guardianNameType)
        {
            switch (guardianNameType)
            {
                case GuardianNameType.Mime:
                    Bg_Board1();
                    break;
                
                case GuardianNameType.Orca:
                    Bg_Board2();
                    break;
                
                case GuardianNameType.Shark:
                    Bg_Board3();
                    break;
                
                case GuardianNameType.Turtle:
                    Bg_Board4();
                    break;
                
                case GuardianNameType.Yupik:
                    Bg_Board5();
                    break;
                
                case GuardianNameType.Maui:
                    Bg_Board6();
                    break;
            }
        }

        public void Popup_Show()
        {
            _popup.StateMachine.SendEvent("show");
        }
        
        public void Popup_Hide()
        {
            _popup.StateMachine.SendEvent("hide");
        }
        
        public void Bg_Board1()
        {
            _bg.StateMachine.SendEvent("board_1");
        }
        
        public void Bg_Board2()
        {
            _bg.StateMachine.SendEvent("board_2");
        }
        
        public void Bg_Board3()
        {
            _bg.StateMachine.SendEvent("board_3");
        }
        
        public void Bg_Board4()
        {
            _bg.StateMachine.SendEvent("board_4");
        }
        
        public void Bg_Board5()
        {
            _bg.StateMachine.SendEvent("board_5");
        }
        
        public void Bg_Board6()
        {
            _bg.StateMachine.SendEvent("board_6");
        }
        
        /// <summary>
        /// These only move the button's state machine; the Disabled flag is set only by the click
        /// handler in OnInitialize.
        /// </summary>
        public void CollectBtn_Up()
        {
            _collectBtn.StateMachine.SendEvent("up");
        }
        
        public void CollectBtn_Dis()
        {
            _collectBtn.StateMachine.SendEvent("dis");
        }
        
        protected override void InitializeComponents()
        {
            // Each lookup searches under a node found on an earlier line, so the order from scale
            // container down to prize line must be kept.
            _scaleContainer = _sceneObject.FindById<BoundsLayoutElementNode>("scaleContainer");
            _popup = _scaleContainer.FindById<ControlNode>("popup");
            _bg = _popup.FindById<ControlNode>("bg");
            _collectBtn = _popup.FindById<ButtonNode>("collectBtn");
            _prizeLine = _bg.FindById<LinearLayoutGroupNode>("prizeLine");

            base.InitializeComponents();
        }
    }
}
