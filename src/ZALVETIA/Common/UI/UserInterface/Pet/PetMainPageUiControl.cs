/*
 * Hosts the pet main page as a popup. It resolves the page's holder and button nodes by id,
 * exposes the holders so other controls can be placed in them, and turns clicks on the close
 * buttons and the dragon valley button into events. The close button has two variants:
 * ShowCloseButtonV2 chooses which one a later SetCloseButtonHidden(false) shows, and hiding sends
 * the default state. A one-shot touch-up listener on the platform touch panel raises
 * OnTouchAnywhereClickedEvent.
 */
#region

using System;

using ZALVETIA.Common.UI.UserInterface.Popups;

using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

using Slots.Common;
using StagesBase = Slots.Common.StagesBase;
using Slots.Common.Scene.Resources;

#endregion

namespace ZALVETIA.Common.UI.UserInterface.Pet
{
    [SceneResource("Pet/MainPage/sceneMain.object")]
    [NotUniquePerMoment]
    public class PetMainPageUiControl : PopupV3Layout<Monosyne.Unit>
    {
        /// <summary>
        /// Holds the close-button state to apply on unhide; it stays null until ShowCloseButtonV2
        /// is called.
        /// </summary>
        private Action _showCloseButtonState;

        protected ControlNode _pageHolder;

        protected ControlNode _dragonValleyBtnContainer;

        protected ControlNode _closebtn;

        protected ControlNode _swapDragonHolder;

        protected ControlNode _petShopIndicatorHolder;

        protected ControlNode _washMeIndicatorHolder;

        protected ControlNode _sweetPassHolder;

        protected ControlNode _dropDownMenuV2Holder;

        protected ControlNode _dropDownMenuHolder;

        protected ControlNode _happinessTooltipHolder;

        protected ButtonNode _dragonValleyBtn;

        protected ButtonNode _closeBtn;

        protected ButtonNode _closeBtnV2;

        /// <summary>
        /// Raised by either close button, closeBtn or closeBtnV2.
        /// </summary>
        public event Action CloseClicked;
        public event Action DragonValleyClicked;
        /// <summary>
        /// Raised on the next touch-up anywhere, once for each active subscription made by
        /// SubscribeOnTouchAnywhere.
        /// </summary>
        public event Action OnTouchAnywhereClickedEvent;

        /// <summary>
        /// Holder nodes exposed for placing other controls; _swapDragonHolder,
        /// _dragonValleyBtnContainer and _closebtn have no property.
        /// </summary>
        public ContainerNode PageHolder => _pageHolder;

        public ContainerNode WashMeIndicatorHolder => _washMeIndicatorHolder;

        public ContainerNode DropDownMenuHolder => _dropDownMenuHolder;

        public ContainerNode DropDownMenuV2Holder => _dropDownMenuV2Holder;

        public ContainerNode PetShopHolder => _petShopIndicatorHolder;

        public ContainerNode GamePassIndicatorHolder => _sweetPassHolder;

        public ContainerNode HappinessMeterIndicatorTooltipHolder => _happinessTooltipHolder;

        public override StagesBase.OrientationInPortrait OrientationInPortrait => StagesBase.OrientationInPortrait.Default;

        public PetMainPageUiControl(ContainerNode node)
            : base(node)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Both close buttons feed the same event, so subscribers cannot tell which variant was
            // pressed.
            _closeBtn.Clicked += () =>
            {
                CloseClicked?.Invoke();
            };

            _closeBtnV2.Clicked += () =>
            {
                CloseClicked?.Invoke();
            };

            _dragonValleyBtn.Clicked += () =>
            {
                DragonValleyClicked?.Invoke();
            };
        }

        /// <summary>
        /// Only records the choice; nothing changes on screen until SetCloseButtonHidden(false)
        /// runs.
        /// </summary>
        public void ShowCloseButtonV2(bool value)
        {
            if (value)
            {
                _showCloseButtonState = Closebtn_CloseBtnV2;
            }
            else
            {
                _showCloseButtonState = Closebtn_CloseBtn;
            }
        }

        /// <summary>
        /// Passing true sends "default" to the close-button node. Passing false replays the
        /// recorded variant, and does nothing if ShowCloseButtonV2 has never been called.
        /// </summary>
        public void SetCloseButtonHidden(bool value)
        {
            if (value)
            {
                Closebtn_Default();
            }
            else
            {
                _showCloseButtonState?.Invoke();
            }
        }

        public void AddPetShop(PetStoreIconUiControl petStoreIconUiControl)
        {
            // The icon is parented under the node exposed as PetShopHolder.
            _petShopIndicatorHolder.AddChild(petStoreIconUiControl);
        }

        public void SubscribeOnTouchAnywhere()
        {
            // One handler is added per call, so two calls without an unsubscribe give two handlers
            // and two events on the next touch-up.
            Game.Platform.TouchPanel.Up += OnTouchAnywhere;
        }

        public void UnsubscribeOnTouchAnywhere()
        {
            Game.Platform.TouchPanel.Up -= OnTouchAnywhere;
        }

        private void OnTouchAnywhere(Monosyne.Input.Touch arg1, Monosyne.Input.Touch arg2)
        {
            // Unsubscribing before raising the event makes the listener one-shot. It also means a
            // subscriber that resubscribes inside its handler stays subscribed.
            UnsubscribeOnTouchAnywhere();
            OnTouchAnywhereClickedEvent?.Invoke();
        }

        /// <summary>
        /// Always returns true, whatever the page state.
        /// </summary>
        public override bool OnNavigateBack()
        {
            return true;
        }

        /// <summary>
        /// Event names for the dragon valley and close-button state machines.
        /// </summary>
        public static class States
        {
            public const string Hide = "hide";

            public const string Show = "show";

            public const string Up = "up";

            public const string Dis = "dis";

            public const string Default = "default";

            public const string CloseBtn = "closeBtn";

            public const string CloseBtnV2 = "closeBtnV2";
        }

        #region Genated part V3. 7.0.5039.31684 (Unity) Fri Mar 16 15:12:53 2018

        public void DragonValleyBtnContainer_Hide()
        {
            _dragonValleyBtnContainer.StateMachine.SendEvent("hide");
        }

        public void DragonValleyBtnContainer_Show()
        {
            _dragonValleyBtnContainer.StateMachine.SendEvent("show");
        }

        public void DragonValleyBtn_Up()
        {
            _dragonValleyBtn.StateMachine.SendEvent("up");
        }

        public void DragonValleyBtn_Dis()
        {
            _dragonValleyBtn.StateMachine.SendEvent("dis");
        }

        public void Closebtn_Default()
        {
            _closebtn.StateMachine.SendEvent("default");
        }

        public void Closebtn_CloseBtn()
        {
            _closebtn.StateMachine.SendEvent("closeBtn");
        }

        public void Closebtn_CloseBtnV2()
        {
            _closebtn.StateMachine.SendEvent("closeBtnV2");
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent("up");
        }

        public void CloseBtnV2_Up()
        {
            _closeBtnV2.StateMachine.SendEvent("up");
        }

        #endregion Genated part V3

        /// <summary>
        /// The buttons are looked up inside their containers, so the containers must be found
        /// first. The shop holder id starts with a capital letter, "PetShopIndicatorHolder".
        /// </summary>
        protected override void InitializeComponents()
        {
            _pageHolder = _sceneObject.FindById<ControlNode>("pageHolder");
            _dragonValleyBtnContainer = _sceneObject.FindById<ControlNode>("dragonValleyBtnContainer");
            _closebtn = _sceneObject.FindById<ControlNode>("closebtn");
            _swapDragonHolder = _sceneObject.FindById<ControlNode>("swapDragonHolder");
            _petShopIndicatorHolder = _sceneObject.FindById<ControlNode>("PetShopIndicatorHolder");
            _washMeIndicatorHolder = _sceneObject.FindById<ControlNode>("washMeIndicatorHolder");
            _sweetPassHolder = _sceneObject.FindById<ControlNode>("sweetPassHolder");
            _dropDownMenuV2Holder = _sceneObject.FindById<ControlNode>("dropDownMenuV2Holder");
            _dropDownMenuHolder = _sceneObject.FindById<ControlNode>("dropDownMenuHolder");
            _happinessTooltipHolder = _sceneObject.FindById<ControlNode>("happinessTooltipHolder");
            _dragonValleyBtn = _dragonValleyBtnContainer.FindById<ButtonNode>("dragonValleyBtn");
            _closeBtn = _closebtn.FindById<ButtonNode>("closeBtn");
            _closeBtnV2 = _closebtn.FindById<ButtonNode>("closeBtnV2");
            base.InitializeComponents();
        }
    }
}
