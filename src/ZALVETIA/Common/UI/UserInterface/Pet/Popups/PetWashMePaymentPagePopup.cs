/*
 * Payment popup for a pet wash. It republishes buy and close button clicks as events and lets a
 * caller fill in two numeric text fields, a background image and benefit icons. Every node it uses
 * is found in InitializeComponents, and OnInitialize subscribes to the two buttons found there.
 * The popup's result type is PurchasePopupResult.
 */
using System;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Models;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.SkipCardPurchasePopup;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UserInterface.BenefitIcons;

namespace ZALVETIA.Common.UI.UserInterface.Pet.Popups
{
    [SceneResource("PetCommon/PPPetWash/scene.object")]
    public class PetWashMePaymentPagePopup : PopupV3Layout<PurchasePopupResult>
    {
        public event Action BuyBtnClicked;
        public event Action CloseClicked;

        protected ControlNode _bgStates;
        protected ButtonNode _buyBtn;
        protected ButtonNode _xBtn;
        protected BitmapTextNode _priceText;
        protected ControlNode _benefitsHolder;
        protected ContainerNode _bgPlaceholder;
        protected BitmapTextNode _buyTxt;

        public PetWashMePaymentPagePopup(ContainerNode node) : base(node)
        {
            
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The events are read at click time, so handlers attached after initialization still
            // fire. Unsubscribed clicks are dropped.
            _buyBtn.Clicked += () => { BuyBtnClicked?.Invoke(); };
            _xBtn.Clicked += () => { CloseClicked?.Invoke(); };
        }


        /// <summary>
        /// Formats the value as a comma-separated string with its fractional part and writes it
        /// into the priceText node through ChangeText.
        /// </summary>
        public void SetCoinsAmount(double coins)
        {
            _priceText.ChangeText(coins.ToCommaSeparatedStringWithFractional());
        }

        /// <summary>
        /// Writes the same comma-separated formatting into the buyTxt node inside the buy button,
        /// through the text renderer directly.
        /// </summary>
        public void SetPrice(double price)
        {
            _buyTxt.TextRenderer.Text = price.ToCommaSeparatedStringWithFractional();
        }

        /// <summary>
        /// Each call adds another child to the placeholder and keeps earlier ones. Passing a null
        /// node is not guarded here.
        /// </summary>
        public void SetBg(WebImageNode background)
        {
            _bgPlaceholder.AddChild(background);
        }

        public void AddBenefitIcons(BenefitIconsUiControl benefitIcons)
        {
            _benefitsHolder.AddChild(benefitIcons);
        }
        
        public void BgStates_Default()
        {
            _bgStates.StateMachine.SendEvent(States.Default);
        }
        
        public void BgStates_Custom()
        {
            _bgStates.StateMachine.SendEvent(States.Custom);
        }
        
        public void BuyBtn_Up()
        {
            _buyBtn.StateMachine.SendEvent(States.Up);
        }
        
        public void XBtn_Up()
        {
            _xBtn.StateMachine.SendEvent(States.Up);
        }
        
        /// <summary>
        /// bgPlaceholder is searched inside bgStates and buyTxt inside buyBtn, so those parents
        /// have to be assigned first.
        /// </summary>
        protected override void InitializeComponents()
        {
            _bgStates = _sceneObject.FindById<ControlNode>("bgStates");
            _buyBtn = _sceneObject.FindById<ButtonNode>("buyBtn");
            _xBtn = _sceneObject.FindById<ButtonNode>("xBtn");
            _priceText = _sceneObject.FindById<BitmapTextNode>("priceText");
            _benefitsHolder = _sceneObject.FindById<ControlNode>("benefitsHolder");
            _bgPlaceholder = _bgStates.FindById<ContainerNode>("bgPlaceholder");
            _buyTxt = _buyBtn.FindById<BitmapTextNode>("buyTxt");
            
            base.InitializeComponents();
        }

        public static class States
        {
            public const string Default = "default";
            public const string Custom = "custom";
            public const string Up = "up";
        }
    }
}
