/*
 * Popup shown after a star store purchase, which highlights either the coin reward or the common
 * reward node and forwards claim button clicks through OnClaimClicked. Callers get two holder
 * nodes, one for a flying coins animation and one for the reward icon. Every part is found under
 * the "popup" node, and show or hide events go to that node's state machine.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using System;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarStore
{
    [DynamicSceneResource("{RomanRiddle}/StarStorePurchasePopup/starStorePurchasePopup.object", SceneAspect.None)]
    public class StarStoreRewardPopupUiControl : PopupV3Layout<Unit>
    {
        protected ControlNode _popup;
        protected ControlNode _rewardItemCoins;
        protected ControlNode _rewardCommonItems;
        protected ButtonNode _claimBtn;

        protected ContainerNode _coinsAnimationHolder;
        protected ContainerNode _chestHolder;

        public event Action OnClaimClicked;

        public StarStoreRewardPopupUiControl(ContainerNode node) : base(node)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Claim clicks are forwarded only while a handler is attached, because of the
            // null-conditional invoke.
            _claimBtn.Clicked += () => OnClaimClicked?.Invoke();
        }

        /// <summary>
        /// The coins animation holder sits directly under popup, while the icon holder sits inside
        /// the common-items node.
        /// </summary>
        public ContainerNode FlyingCoinsAnimationHolder { get { return _coinsAnimationHolder; } }
        public ContainerNode RewardIconHolder { get { return _chestHolder; } }

        /// <summary>
        /// Activates only the node chosen by isCoins and sends nothing to the other node, so that
        /// node keeps whatever state it already had.
        /// </summary>
        public void SetState(bool isCoins)
        {
            if(isCoins)
            {
                RewardItemCoins_Active();
            }
            else
            {
                RewardCommonItems_Active();
            }
        }

        public void Popup_Show()
        {
            _popup.StateMachine.SendEvent(States.Show);
        }

        public void Popup_Hide()
        {
            _popup.StateMachine.SendEvent(States.Hide);
        }

        public void RewardItemCoins_Default()
        {
            _rewardItemCoins.StateMachine.SendEvent(States.Default);
        }

        public void RewardItemCoins_Active()
        {
            _rewardItemCoins.StateMachine.SendEvent(States.Active);
        }

        public void RewardCommonItems_Empty()
        {
            _rewardCommonItems.StateMachine.SendEvent(States.Empty);
        }

        public void RewardCommonItems_Active()
        {
            _rewardCommonItems.StateMachine.SendEvent(States.Active);
        }

        public void ClaimBtn_Up()
        {
            _claimBtn.StateMachine.SendEvent(States.Up);
        }

        public static class States
        {
            public const string Show = "show";
            public const string Hide = "hide";
            public const string Default = "default";
            public const string Active = "active";
            public const string Empty = "empty";
            public const string Up = "up";
        }

        protected override void InitializeComponents()
        {
            // The popup node is found first because every other lookup here is made from it.
            _popup = _sceneObject.FindById<ControlNode>("popup");
            _rewardItemCoins = _popup.FindById<ControlNode>("rewardItemCoins");
            _rewardCommonItems = _popup.FindById<ControlNode>("rewardCommonItems");
            _claimBtn = _popup.FindById<ButtonNode>("claimBtn");
            _coinsAnimationHolder = _popup.FindById<ContainerNode>("coinsAnimationHolder");
            // chestHolder is searched under rewardCommonItems, so that node must be resolved
            // first.
            _chestHolder = _rewardCommonItems.FindById<ContainerNode>("chestHolder");

            base.InitializeComponents();
        }
    }
}
