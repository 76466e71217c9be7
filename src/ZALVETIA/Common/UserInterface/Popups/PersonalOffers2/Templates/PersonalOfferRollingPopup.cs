/*
 * Runs a rolling personal-offer popup whose content node has three layouts, chosen by the purchase
 * step. InitializeComponents finds the scene nodes. PostInitialize stores the assets and sends the
 * layout event. InitializeAsync writes the coin amount and the price, sets the background and
 * builds the table that maps boost type to button state. OnInitialize links the buy button to
 * AcceptOfferClicked. A boost benefit update swaps the indicator in the boost holder and the buy
 * button's state using that table, so InitializeAsync must run before any boost update.
 * PostInitialize must also come before InitializeAsync, which reads _assets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZALVETIA.Common.Model.BoostMode.Model;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Assets;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Model;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.API.Model.Payments;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UserInterface.BoostMode.Indicator;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Templates
{
    [SceneResource("Popups/PersonalOffer/scenePersonalOfferRollingLt.object")]
    public class PersonalOfferRollingPopup : PersonalOfferPopupBase
    {
        /// <summary>
        /// Event names for the layout, hover and button states. The wrappers below repeat them as
        /// literals, so renaming an event means changing both places.
        /// </summary>
        public static class States
        {
            public const string One = "one";
            public const string Two = "two";
            public const string Three = "three";

            public const string NoSoundHover = "noSoundHover";
            public const string YesSoundHover = "yesSoundHover";
            public const string Up = "up";
            public const string UsualBuyCoins = "usualBuyCoins";
            public const string BoostedBuyCoins = "boostedBuyCoins";
            public const string NotBoostedBuyCoins = "notBoostedBuyCoins";
            public const string UltraBoostedBuyCoins = "ultraBoostedBuyCoins";
        }

        /// <summary>
        /// Set only by PostInitialize and dereferenced in InitializeAsync.
        /// </summary>
        private PersonalOfferRollingAssets _assets;

        /// <summary>
        /// Holds the layout wrapper picked from the purchase step in PostInitialize.
        /// </summary>
        private Action _layoutState;
        /// <summary>
        /// Null until InitializeAsync builds it. BoostBenefitUpdate calls TryGetValue on it
        /// directly.
        /// </summary>
        private IDictionary<BoostType, Action> _boostButtonStates;

        protected ControlNode _background;
        protected ControlNode _content_rolling;
        protected ButtonNode _closeBtn;
        protected ControlNode _popup_bounds;
        protected BitmapTextNode _fakePriceText1;
        protected BitmapTextNode _fakePriceText2;
        protected ContainerNode _coinsText;
        protected ButtonNode _buyCoinsButtonBigPicture;
        protected BitmapTextNode _priceText;
        protected ContainerNode _boostModeHolder;
        protected ContainerNode _benefits_placeholder;
        protected ContainerNode _tooltip_placeholder;
        protected ContainerNode _placeholder_close_up;
        protected ContainerNode _placeholder_close_down;
        protected BitmapTextNode _coinsNumber;
        protected ControlNode _buttonStatesContainerPO;

        /// <summary>
        /// Raised by the buy button's Clicked handler with the option picked at click time.
        /// </summary>
        public override event Action<Option<object>> AcceptOfferClicked;

        public PersonalOfferRollingPopup(ContainerNode node) 
			: base(node)
        {
        }

        /// <summary>
        /// purchaseStep indexes a three-element array: 0 gives ContentRolling_One, 1 gives Two and
        /// 2 gives Three. Any other value throws IndexOutOfRangeException before _layoutState is
        /// set. The event is sent at once, so InitializeComponents must already have found
        /// _content_rolling.
        /// </summary>
        public void PostInitialize(PersonalOfferRollingAssets assets, int purchaseStep)
        {
            _assets = assets;

            _layoutState = new Action[] { ContentRolling_One, ContentRolling_Two, ContentRolling_Three }[purchaseStep];
            _layoutState();
        }

		public override Task InitializeAsync(IPersonalOffer offer)
		{
			Offer = offer;

			// An item list with no item of SkuId 0 gives 0 coins. A null bundle or a null
			// item list gives 0 coins.
			var item = PickedOption?.Bundle?.BundleItems?.FirstOrDefault(b => b.SkuId == 0);

			// Only the current quantity is shown; this layout has no old amount or cross line.
			SetAmountOfCoins(item?.Quantity ?? 0);

			SetCost(PickedOption?.Cost ?? 0);
			
			// Makes the asset background the only child of the Background node.
			_assets.SetSingleChild(_assets.Background, _background);

			// NotBoostedBuyCoins has no entry here, so BoostBenefitUpdate uses UsualBuyCoins for
			// that type and for any other type not listed.
			_boostButtonStates = new Dictionary<BoostType, Action>
			{
				{ BoostType.None, ButtonStatesContainerPO_UsualBuyCoins },
				{ BoostType.Boost, ButtonStatesContainerPO_BoostedBuyCoins },
				{ BoostType.UltraBoost, ButtonStatesContainerPO_UltraBoostedBuyCoins }
			};

			return Task.CompletedTask;
		}

		protected override void OnInitialize()
        {
            base.OnInitialize();

            // The lambda reads PickedOption only when the button is clicked.
            _buyCoinsButtonBigPicture.Clicked += () => AcceptOfferClicked?.Invoke(PickedOption);
        }

        /// <summary>
        /// The list is refreshed right away. Without a BenefitsController no tooltip is subscribed.
        /// </summary>
        protected override void SubscribeBenefits()
        {
            BenefitsProvider?.AddBenefitListener<BoostOfferBenefit>(BoostBenefitUpdate);

            UpdateBenefits();

            if (BenefitsController != null)
            {
                // Removing the handler before adding it keeps a single subscription if
                // SubscribeBenefits is called again.
                BenefitsController.ShowTooltipClicked -= ShowBenefitsTooltip;
                BenefitsController.ShowTooltipClicked += ShowBenefitsTooltip;
            }
        }

        /// <summary>
        /// Removes the boost listener and the tooltip handler.
        /// </summary>
        protected override void UnsubscribeBenefits()
        {
            BenefitsProvider?.RemoveBenefitListener<BoostOfferBenefit>(BoostBenefitUpdate);
            if (BenefitsController != null)
            {
                BenefitsController.ShowTooltipClicked -= ShowBenefitsTooltip;
            }
        }

        /// <summary>
        /// Returns without drawing when the placeholder or the controller is missing. No Trs
        /// listener is added in this class, so the list is only drawn from SubscribeBenefits.
        /// </summary>
        private void UpdateBenefits()
        {
            if (_benefits_placeholder == null || BenefitsController == null)
            {
                return;
            }

            BenefitsController.ShowBenefits(BuildBenefits(), _benefits_placeholder);
        }

        /// <summary>
        /// Handles ShowTooltipClicked with a freshly built list, and does nothing without a
        /// TooltipController.
        /// </summary>
        private void ShowBenefitsTooltip()
        {
            TooltipController?.ShowTooltip(BuildBenefits(), _tooltip_placeholder);
        }

        /// <summary>
        /// A null boost, a null control map or no entry for the picked option's PageAttributeId
        /// empties the holder and resets the button to UsualBuyCoins. Otherwise the found indicator
        /// becomes the holder's only child, and the button state is looked up by boost type; for
        /// example, BoostType.Boost sends boostedBuyCoins.
        /// </summary>
        private void BoostBenefitUpdate(BoostOfferBenefit boost)
        {
            BoostIndicatorBaseUiControl boostIndicator = null;

            boost?.BoostUiControls?.TryGetValue(PickedOption.PageAttributeId, out boostIndicator);

            if (boostIndicator == null)
            {
                _boostModeHolder.RemoveAllChildren();
                ButtonStatesContainerPO_UsualBuyCoins();

                return;
            }

            _boostModeHolder.SetSingleChild(boostIndicator);
            _boostButtonStates.TryGetValue(boost.Type, out var boostButtonState);

            (boostButtonState ?? ButtonStatesContainerPO_UsualBuyCoins)();
        }

        private void SetAmountOfCoins(long amountOfCoins)
        {
            _coinsNumber.TextRenderer.Text = amountOfCoins.ToCommaSeparatedString();
        }

        /// <summary>
        /// Formats once with InvariantCulture and writes the same text to all three price nodes.
        /// For example, 9.99 becomes "$9.99" in PriceText, FakePriceText1 and FakePriceText2.
        /// </summary>
        private void SetCost(double cost)
        {
			var cormattedCost = "$" + cost.ToString(System.Globalization.CultureInfo.InvariantCulture);

			_priceText.TextRenderer.Text = cormattedCost;
			_fakePriceText1.TextRenderer.Text = cormattedCost;
			_fakePriceText2.TextRenderer.Text = cormattedCost;
		}

        /// <summary>
        /// Each wrapper from here down sends one event to one node's state machine, with a string
        /// that matches a constant in States.
        /// </summary>
        public void ContentRolling_One()
        {
            _content_rolling.StateMachine.SendEvent("one");
        }

        public void ContentRolling_Two()
        {
            _content_rolling.StateMachine.SendEvent("two");
        }

        public void ContentRolling_Three()
        {
            _content_rolling.StateMachine.SendEvent("three");
        }

        public void BuyCoinsButtonBigPicture_NoSoundHover()
        {
            _buyCoinsButtonBigPicture.StateMachine.SendEvent("noSoundHover");
        }

        public void BuyCoinsButtonBigPicture_YesSoundHover()
        {
            _buyCoinsButtonBigPicture.StateMachine.SendEvent("yesSoundHover");
        }

        public void BuyCoinsButtonBigPicture_Up()
        {
            _buyCoinsButtonBigPicture.StateMachine.SendEvent("up");
        }

        public void ButtonStatesContainerPO_UsualBuyCoins()
        {
            _buttonStatesContainerPO.StateMachine.SendEvent("usualBuyCoins");
        }

        public void ButtonStatesContainerPO_BoostedBuyCoins()
        {
            _buttonStatesContainerPO.StateMachine.SendEvent("boostedBuyCoins");
        }

        public void ButtonStatesContainerPO_NotBoostedBuyCoins()
        {
            _buttonStatesContainerPO.StateMachine.SendEvent("notBoostedBuyCoins");
        }

        public void ButtonStatesContainerPO_UltraBoostedBuyCoins()
        {
            _buttonStatesContainerPO.StateMachine.SendEvent("ultraBoostedBuyCoins");
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent("up");
        }

        /// <summary>
        /// Most nodes are searched under _content_rolling or _closeBtn, so those are found first.
        /// base.InitializeComponents runs only after every field is filled.
        /// </summary>
        protected override void InitializeComponents()
        {
            _background = _sceneObject.FindById<ControlNode>("Background");
            _content_rolling = _sceneObject.FindById<ControlNode>("content_rolling");
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _popup_bounds = _sceneObject.FindById<ControlNode>("popup_bounds");
            _fakePriceText1 = _content_rolling.FindById<BitmapTextNode>("FakePriceText1");
            _fakePriceText2 = _content_rolling.FindById<BitmapTextNode>("FakePriceText2");
            _coinsText = _content_rolling.FindById<ContainerNode>("CoinsText");
            _buyCoinsButtonBigPicture = _content_rolling.FindById<ButtonNode>("BuyCoinsButtonBigPicture");
            _priceText = _content_rolling.FindById<BitmapTextNode>("PriceText");
            _boostModeHolder = _content_rolling.FindById<ContainerNode>("boostModeHolder");
            _benefits_placeholder = _content_rolling.FindById<ContainerNode>("benefits_placeholder");
            _tooltip_placeholder = _content_rolling.FindById<ContainerNode>("tooltip_placeholder");
            _placeholder_close_up = _closeBtn.FindById<ContainerNode>("placeholder_close_up");
            _placeholder_close_down = _closeBtn.FindById<ContainerNode>("placeholder_close_down");
            _coinsNumber = _coinsText.FindById<BitmapTextNode>("CoinsNumber");
            _buttonStatesContainerPO = _buyCoinsButtonBigPicture.FindById<ControlNode>("buttonStatesContainerPO");

            base.InitializeComponents();
        }
    }
}
