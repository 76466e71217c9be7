/*
 * Drives a personal-offer popup that shows the picked option's coin amount and price, a boost
 * indicator, benefit icons and a machine-features widget. InitializeComponents resolves the scene
 * nodes by id. PostInitialize supplies the assets that InitializeAsync then uses to fill the
 * texts, background and disclaimer and to build the boost-to-button-state map. SubscribeBenefits
 * registers BoostBenefitUpdate, which places the boost indicator and picks the buy button's visual
 * state from that map. Every visual change is a string event sent to a scene node's state machine,
 * and a buy click raises AcceptOfferClicked with the current PickedOption.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Fsm;
using Slots.Common.API.Model.Payments;
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;
using ZALVETIA.Common.Model.BoostMode.Model;
using ZALVETIA.Common.UI.Model.BenefitIcons.IconStateModels;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UserInterface.BoostMode.Indicator;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Assets;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Model;
using Slots.Common.MachinePurchase;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Templates
{
    /// <summary>
    /// Binds this class to the scene object it wraps, loaded from this resource path.
    /// </summary>
    [SceneResource("Popups/PersonalOffer/scenePersonalOfferBigPictureLt.object")]
    public class PersonalOfferBigPicturePopup : PersonalOfferPopupBase
    {
        /// <summary>
        /// Event names sent to scene-node state machines by the wrapper methods near the end of the
        /// class.
        /// </summary>
        public static class States
        {
            public const string Up = "up";
            public const string Hide = "hide";
            public const string Show = "show";

            public const string NoSoundHover = "noSoundHover";
            public const string YesSoundHover = "yesSoundHover";

            public const string UsualBuyCoins = "usualBuyCoins";
            public const string BoostedBuyCoins = "boostedBuyCoins";
            public const string NotBoostedBuyCoins = "notBoostedBuyCoins";
            public const string UltraBoostedBuyCoins = "ultraBoostedBuyCoins";
            public const string Off = "off";
            public const string On = "on";
        }

        private PersonalOfferBigPictureAssets _assets;
        /// <summary>
        /// Filled in InitializeAsync and read by BoostBenefitUpdate, so InitializeAsync has to run
        /// before any boost update arrives.
        /// </summary>
        private IDictionary<BoostType, System.Action> _boostButtonStates;
        /// <summary>
        /// Set by InitMachineFeaturesWidget once its await completes, and disposed in Dispose; it
        /// stays null when there is no factory or no machine-feature benefits.
        /// </summary>
        private IMachineFeatureWidgetController _benefitWidgetController;
        
        protected ControlNode _background;
        protected ButtonNode _closeBtn;
        protected ControlNode _coinsText;
        protected ControlNode _telraniaRewards;
        protected ButtonNode _buyCoinsButtonBigPicture;
        protected BitmapTextNode _priceText;
        protected ControlNode _boostModeHolder;
        protected ControlNode _benefits_placeholder;
        protected ControlNode _machine_features_holder;
        protected ControlNode _tooltip_placeholder;
        protected ControlNode _disclaimer;
        protected ControlNode _popup_bounds;
        protected ContainerNode _placeholder_close_up;
        protected ContainerNode _placeholder_close_down;
        protected BitmapTextNode _coinsNumber;
        protected ControlNode _buttonStatesContainerPO;
        protected BitmapTextNode _disclaimerText;
        
        public override event System.Action<Option<object>> AcceptOfferClicked;

        public PersonalOfferBigPicturePopup(ContainerNode node) : base(node)
        {
        }

        /// <summary>
        /// InitializeAsync dereferences _assets, so this must be called before it.
        /// </summary>
        public void PostInitialize(PersonalOfferBigPictureAssets assets)
        {
            _assets = assets;
        }

        /// <summary>
        /// All work here is synchronous, so a completed task is returned; Offer is assigned first,
        /// before PickedOption is read.
        /// </summary>
        public override Task InitializeAsync(IPersonalOffer offer)
        {
            Offer = offer;

            var bundle = PickedOption?.Bundle;
            // A bundle without a coins item (SkuId 0), or a null option or bundle, falls back to 0.
            var coinsItem = bundle?
                .BundleItems
                .FirstOrDefault(b => b.SkuId == 0);

            SetAmountOfCoins(coinsItem?.Quantity ?? 0L);
            // A missing option shows a cost of 0; see SetCost for the formatting.
            SetCost(PickedOption?.Cost ?? 0);

            _assets.SetSingleChild(_assets.Background, _background);

            // The disclaimer text comes from the assets, and the disclaimer node is switched on
            // each time the popup is initialized.
            _disclaimerText.TextRenderer.Text = _assets.DisclaimerText;
            Disclaimer_On();

            // BoostType.None and any type not listed here lead to the usual buy state in
            // BoostBenefitUpdate; NotBoostedBuyCoins is not reached through this map.
            _boostButtonStates = new Dictionary<BoostType, System.Action>
            {
                { BoostType.None, ButtonStatesContainerPO_UsualBuyCoins },
                { BoostType.Boost, ButtonStatesContainerPO_BoostedBuyCoins },
                { BoostType.UltraBoost, ButtonStatesContainerPO_UltraBoostedBuyCoins },
            };

            return Task.CompletedTask;
        }

        protected override void SubscribeBenefits()
        {
            // Registers for boost updates before the benefits and tooltip are wired;
            // UnsubscribeBenefits removes this listener and the ShowTooltipClicked handler added
            // below.
            BenefitsProvider?.AddBenefitListener<BoostOfferBenefit>(BoostBenefitUpdate);
            // Draws the benefit icons right away, without waiting for a boost update.
            UpdateBenefits();
            if (BenefitsController != null)
            {
                // Removing the handler before adding it keeps a single subscription if
                // SubscribeBenefits runs more than once.
                BenefitsController.ShowTooltipClicked -= ShowBenefitsTooltip;
                BenefitsController.ShowTooltipClicked += ShowBenefitsTooltip;
            }
            // This is async void, so it is not awaited: SubscribeBenefits returns before the
            // widget exists.
            InitMachineFeaturesWidget();
        }

        protected override void UnsubscribeBenefits()
        {
            BenefitsProvider?.RemoveBenefitListener<BoostOfferBenefit>(BoostBenefitUpdate);
            if (BenefitsController != null)
            {
                BenefitsController.ShowTooltipClicked -= ShowBenefitsTooltip;
            }
        }

        private void UpdateBenefits()
        {
            // Does nothing if the scene has no benefits_placeholder node or no controller is set.
            if (_benefits_placeholder == null || BenefitsController == null)
            {
                return;
            }
            BenefitsController.ShowBenefits(BuildBenefits(), _benefits_placeholder);
        }
        
        private void ShowBenefitsTooltip()
        {
            // The benefit list is rebuilt on every tooltip click rather than cached.
            TooltipController?.ShowTooltip(BuildBenefits(), _tooltip_placeholder);
        }

        private void BoostBenefitUpdate(BoostOfferBenefit boost)
        {
            BoostIndicatorBaseUiControl uiControl = null;
            // The indicator is looked up by the picked option's page attribute id; a null boost, a
            // null control map or a missing key all leave uiControl null.
            boost?.BoostUiControls?.TryGetValue(PickedOption.PageAttributeId, out uiControl);
            if (uiControl == null)
            {
                // With no indicator for this option, the holder is emptied and the button goes
                // back to the usual state, undoing any earlier boosted look.
                _boostModeHolder.RemoveAllChildren();
                ButtonStatesContainerPO_UsualBuyCoins();
                return;
            }
            
            _boostModeHolder.SetSingleChild(uiControl);

            // An unmapped boost type yields a null action, so the usual state is used instead.
            _boostButtonStates.TryGetValue(boost.Type, out var state);
            (state ?? ButtonStatesContainerPO_UsualBuyCoins).Invoke();
        }

        private async void InitMachineFeaturesWidget()
        {
            if (BenefitWidgetFactory is null)
            {
                return;
            }
            try
            {
                // Only the BenefitInfo of machine-feature icons is passed on; a null BuildBenefits
                // result leaves benefits null, which the check below is used to stop on.
                var benefits = BuildBenefits()
                    ?.OfType<MachineFeatureBenefitIconState>()
                    .Select(t => t.BenefitInfo)
                    .ToList();

                if (benefits.IsNullOrEmpty())
                {
                    return;
                }

                // The widget is built inside _machine_features_holder, and its controller is kept
                // so Dispose can release it.
                _benefitWidgetController = await BenefitWidgetFactory.CreateWidgetControllerAsync(_machine_features_holder, benefits);
            }
            catch (System.OperationCanceledException)
            {
                // Suppress canceled exceptions.
            }
        }

        private void SetAmountOfCoins(long amountOfCoins)
        {
            _coinsNumber.TextRenderer.Text = amountOfCoins.ToCommaSeparatedString();
        }

        private void SetCost(double cost)
        {
            // InvariantCulture always puts a dot before the decimals: 4.99 becomes "$4.99" and 5.0
            // becomes "$5", whatever the device locale.
            _priceText.TextRenderer.Text = $"${cost.ToString(CultureInfo.InvariantCulture)}";   
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The handler reads PickedOption when the click happens, not when it is attached.
            _buyCoinsButtonBigPicture.Clicked += () =>
            {
                AcceptOfferClicked?.Invoke(PickedOption);
            };
        }

        protected override void Dispose(bool disposing)
        {
            // The widget controller is released only on the disposing path, before the base class
            // disposes its own resources.
            if (disposing)
            {
                _benefitWidgetController?.Dispose();
            }
            base.Dispose(disposing);
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent(States.Up);
        }

        public void TelraniaRewards_Hide()
        {
            _telraniaRewards.StateMachine.SendEvent(States.Hide);
        }

        public void TelraniaRewards_Show()
        {
            _telraniaRewards.StateMachine.SendEvent(States.Show);
        }

        public void BuyCoinsButtonBigPicture_NoSoundHover()
        {
            _buyCoinsButtonBigPicture.StateMachine.SendEvent(States.NoSoundHover);
        }

        public void BuyCoinsButtonBigPicture_YesSoundHover()
        {
            _buyCoinsButtonBigPicture.StateMachine.SendEvent(States.YesSoundHover);
        }

        public void BuyCoinsButtonBigPicture_Up()
        {
            _buyCoinsButtonBigPicture.StateMachine.SendEvent(States.Up);
        }

        public void ButtonStatesContainerPO_UsualBuyCoins()
        {
            _buttonStatesContainerPO.StateMachine.SendEvent(States.UsualBuyCoins);
        }

        public void ButtonStatesContainerPO_BoostedBuyCoins()
        {
            _buttonStatesContainerPO.StateMachine.SendEvent(States.BoostedBuyCoins);
        }

        public void ButtonStatesContainerPO_NotBoostedBuyCoins()
        {
            _buttonStatesContainerPO.StateMachine.SendEvent(States.NotBoostedBuyCoins);
        }
        
        public void ButtonStatesContainerPO_UltraBoostedBuyCoins()
        {
            _buttonStatesContainerPO.StateMachine.SendEvent(States.UltraBoostedBuyCoins);
        }

        public void Disclaimer_Off()
        {
            _disclaimer.StateMachine.SendEvent(States.Off);
        }

        public void Disclaimer_On()
        {
            _disclaimer.StateMachine.SendEvent(States.On);
        }

        /// <summary>
        /// Nested nodes are searched inside their parents, so _closeBtn, _coinsText,
        /// _buyCoinsButtonBigPicture and _disclaimer must be found before their children.
        /// </summary>
        protected override void InitializeComponents()
        {
            _background = _sceneObject.FindById<ControlNode>("Background"); 
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn"); 
            _coinsText = _sceneObject.FindById<ControlNode>("CoinsText"); 
            _telraniaRewards = _sceneObject.FindById<ControlNode>("telraniaRewards"); 
            _buyCoinsButtonBigPicture = _sceneObject.FindById<ButtonNode>("BuyCoinsButtonBigPicture"); 
            _priceText = _sceneObject.FindById<BitmapTextNode>("PriceText");
            _boostModeHolder = _sceneObject.FindById<ControlNode>("boostModeHolder");
            _benefits_placeholder = _sceneObject.FindById<ControlNode>("benefits_placeholder");
            _machine_features_holder = _sceneObject.FindById<ControlNode>("machine_features_holder");
            _tooltip_placeholder = _sceneObject.FindById<ControlNode>("tooltip_placeholder");
            _disclaimer = _sceneObject.FindById<ControlNode>("disclaimer");
            _popup_bounds = _sceneObject.FindById<ControlNode>("popup_bounds");
            _placeholder_close_up = _closeBtn.FindById<ContainerNode>("placeholder_close_up"); 
            _placeholder_close_down = _closeBtn.FindById<ContainerNode>("placeholder_close_down"); 
            _coinsNumber = _coinsText.FindById<BitmapTextNode>("CoinsNumber"); 
            _buttonStatesContainerPO = _buyCoinsButtonBigPicture.FindById<ControlNode>("buttonStatesContainerPO"); 
            _disclaimerText = _disclaimer.FindById<BitmapTextNode>("disclaimerText");

            // The base call comes after every field is assigned.
            base.InitializeComponents();
        }
    }
}
