/*
 * Runs a personal-offer popup scene that shows a coin amount, a price, a countdown and boost and
 * Trs benefits. InitializeComponents finds the scene nodes by id. InitializeAsync fills those
 * nodes from the offer and from the assets given to PostInitialize. OnInitialize links the buy
 * button to AcceptOfferClicked. Benefit changes arrive through the listeners added in
 * SubscribeBenefits: a boost update swaps the indicator and the buy button's state, and a Trs
 * update redraws the benefits list. Each visual change is an event name sent to a node's state
 * machine. PostInitialize must run before InitializeAsync, because InitializeAsync reads _assets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZALVETIA.Common.Model.BoostMode.Model;
using ZALVETIA.Common.UserInterface.BoostMode.Indicator;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Assets;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Model;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.API.Model.Payments;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Templates
{
	[SceneResource("Popups/PersonalOffer/scenePersonalOfferNewLookLt.object")]
    public class PersonalOfferNewLookPopup : PersonalOfferPopupBase
    {
        /// <summary>
        /// The wrapper methods below send these event names as string literals, not through the
        /// constants, so renaming an event means changing both places.
        /// </summary>
        public static class States
        {
            public const string NoSoundHover = "noSoundHover";
            public const string YesSoundHover = "yesSoundHover";
            public const string Up = "up";
            
            public const string UsualBuyCoins = "usualBuyCoins";
            public const string BoostedBuyCoins = "boostedBuyCoins";
            public const string NotBoostedBuyCoins = "notBoostedBuyCoins";
            public const string UltraBoostedBuyCoins = "ultraBoostedBuyCoins";

            public const string Hide = "hide";
            public const string Show = "show";

            public const string Off = "off";
            public const string On = "on";
        }

        /// <summary>
        /// Set only by PostInitialize. InitializeAsync dereferences it, so while it is null,
        /// InitializeAsync throws NullReferenceException.
        /// </summary>
        private PersonalOfferNewLookAssets _assets;

        /// <summary>
        /// Maps a boost type to the buy-button state that BoostBenefitUpdate applies.
        /// NotBoostedBuyCoins has no entry, and BoostBenefitUpdate falls back to UsualBuyCoins for
        /// any type missing from the map. The map is built in the constructor, so it exists before
        /// any boost update can arrive.
        /// </summary>
        private readonly IDictionary<BoostType, Action> _boostButtonStates;
        /// <summary>
        /// Aliases of the benefits and tooltip placeholders, assigned in OnInitialize. While
        /// _benefitsHolder is null, UpdateBenefits draws nothing.
        /// </summary>
        private ContainerNode _benefitsHolder;
        private ContainerNode _tooltipHolder;

        protected ControlNode _background;
        protected ButtonNode _buyCoinsButtonNewLook;
        protected ControlNode _boostModeHolder;
        protected ButtonNode _closeBtn;
        protected ControlNode _coinsText;
        protected ControlNode _benefits_placeholder;
        protected ControlNode _telraniaRewards;
        protected BitmapTextNode _txt_price;
        protected BitmapTextNode _timer;
        protected ControlNode _switch;
        protected ControlNode _tooltip_placeholder;
        protected ControlNode _popup_bounds;
        protected ControlNode _disclaimer;
        protected ControlNode _bg_default;
        protected ControlNode _buttonStatesContainerNewLook;
        protected ContainerNode _placeholder_close_up;
        protected ContainerNode _placeholder_close_down;
        protected BitmapTextNode _coinsNumber;

        protected BitmapTextNode _was_coins;
        protected NinePatchNode _cross_line;
        protected BitmapTextNode _disclaimerText;


		/// <summary>
		/// Raised by the buy button's Clicked handler. The handler reads PickedOption when the
		/// click happens, not when the handler is attached.
		/// </summary>
		public override event Action<Option<object>> AcceptOfferClicked;

		public PersonalOfferNewLookPopup(ContainerNode node)
            : base(node)
        {
            _boostButtonStates = new Dictionary<BoostType, Action>
            {
                { BoostType.None, ButtonStatesContainerNewLook_UsualBuyCoins },
                { BoostType.Boost, ButtonStatesContainerNewLook_BoostedBuyCoins },
                { BoostType.UltraBoost, ButtonStatesContainerNewLook_UltraBoostedBuyCoins }
            };
        }

        public void PostInitialize(PersonalOfferNewLookAssets assets)
        {
            _assets = assets;
        }

		public override Task InitializeAsync(IPersonalOffer offer)
		{
			Offer = offer;

			// An item list with no item of SkuId 0, a null bundle or a null item list makes item
			// null, and the coin amounts then show 0.
			var item = PickedOption?.Bundle?.BundleItems?.FirstOrDefault(b => b.SkuId == 0);

			// Passing both quantities lets SetAmountOfCoins decide whether to show a
			// struck-through old amount, for example Quantity 1000 against QuantityWithoutDiscount
			// 1500.
			SetAmountOfCoins(item?.Quantity ?? 0, item?.QuantityWithoutDiscount ?? 0);
			SetCost(PickedOption?.Cost ?? 0);

			// Passes the offer's end time and the timer text node to InitSalesCountdown, so the
			// countdown is drawn into that node.
			InitSalesCountdown(Offer.EndTime, _timer);

			// Makes each asset node the only child of its placeholder: the background here, then
			// the close button's up and down art.
			_assets.SetSingleChild(_assets.Background, _background);

			_assets.SetSingleChild(_assets.CloseButtonUp, _placeholder_close_up);
			_assets.SetSingleChild(_assets.CloseButtonDown, _placeholder_close_down);

			// The disclaimer text is written before the disclaimer node is switched on, so it is
			// visible with its content already set.
			_disclaimerText.TextRenderer.Text = _assets.DisclaimerText;

			Disclaimer_On();

			// All the work here is synchronous, so an already completed task is returned.
			return Task.CompletedTask;
		}

		protected override void OnInitialize()
        {
            base.OnInitialize();

            _benefitsHolder = _benefits_placeholder;
            _tooltipHolder = _tooltip_placeholder;

            // The lambda reads PickedOption only at click time, so the option raised is the one
            // picked when the button is pressed.
            _buyCoinsButtonNewLook.Clicked += () => AcceptOfferClicked?.Invoke(PickedOption);

            // First draw of the benefits list, now that _benefitsHolder has a value.
            UpdateBenefits();
        }

        /// <summary>
        /// The benefits list is refreshed right away so it shows without waiting for the first
        /// listener callback. Without a BenefitsController no tooltip is subscribed.
        /// </summary>
        protected override void SubscribeBenefits()
        {
            BenefitsProvider?.AddBenefitListener<BoostOfferBenefit>(BoostBenefitUpdate);
            BenefitsProvider?.AddBenefitListener<TrsOfferBenefit>(TrsBenefitUpdate);

            UpdateBenefits();

            if (BenefitsController != null)
            {
                // Removing the handler before adding it keeps a single subscription even when
                // SubscribeBenefits runs more than once.
                BenefitsController.ShowTooltipClicked -= ShowBenefitsTooltip;
                BenefitsController.ShowTooltipClicked += ShowBenefitsTooltip;
            }
        }

        /// <summary>
        /// Removes the provider listeners and the ShowTooltipClicked handler added in
        /// SubscribeBenefits.
        /// </summary>
        protected override void UnsubscribeBenefits()
        {
            BenefitsProvider?.RemoveBenefitListener<BoostOfferBenefit>(BoostBenefitUpdate);
            BenefitsProvider?.RemoveBenefitListener<TrsOfferBenefit>(TrsBenefitUpdate);
            if (BenefitsController != null)
            {
                BenefitsController.ShowTooltipClicked -= ShowBenefitsTooltip;
            }
        }

        /// <summary>
        /// Looks up the indicator stored under the picked option's PageAttributeId. If boost is
        /// null, its control map is null or the key is missing, the indicator stays null: the
        /// holder is emptied and the button returns to UsualBuyCoins. Otherwise the indicator
        /// becomes the holder's only child, and the button state comes from _boostButtonStates; for
        /// example, BoostType.UltraBoost sends ultraBoostedBuyCoins.
        /// </summary>
        private void BoostBenefitUpdate(BoostOfferBenefit boost)
        {
            BoostIndicatorBaseUiControl boostIndicator = null;

            boost?.BoostUiControls?.TryGetValue(PickedOption.PageAttributeId, out boostIndicator);

            if (boostIndicator == null)
            {
                _boostModeHolder.RemoveAllChildren();
                ButtonStatesContainerNewLook_UsualBuyCoins();

                return;
            }

            _boostModeHolder.SetSingleChild(boostIndicator);
            _boostButtonStates.TryGetValue(boost.Type, out var boostButtonState);

            (boostButtonState ?? ButtonStatesContainerNewLook_UsualBuyCoins)();
        }

        /// <summary>
        /// A Trs change only redraws the benefits list; the benefit passed in is not read.
        /// </summary>
        private void TrsBenefitUpdate(TrsOfferBenefit boost)
        {
            UpdateBenefits();
        }

        /// <summary>
        /// Builds a fresh list with BuildBenefits on each call and hands it to the controller to
        /// draw into the holder. It returns without drawing when the holder or the controller is
        /// missing.
        /// </summary>
        private void UpdateBenefits()
        {
            if (_benefitsHolder == null || BenefitsController == null)
            {
                return;
            }

            BenefitsController.ShowBenefits(BuildBenefits(), _benefitsHolder);
        }

        /// <summary>
        /// Handles ShowTooltipClicked. It builds a fresh list so the tooltip matches the current
        /// benefits, and does nothing when there is no TooltipController.
        /// </summary>
        private void ShowBenefitsTooltip()
        {
            TooltipController?.ShowTooltip(BuildBenefits(), _tooltipHolder);
        }

        /// <summary>
        /// Shows the old amount and its cross line only when the undiscounted amount is nonzero and
        /// differs from the current amount. For example, 1000 against 1500 shows them, while 1000
        /// against 1000 or 1000 against 0 hides them.
        /// </summary>
        private void SetAmountOfCoins(long amountOfCoins, long amountWithoutDiscount)
        {
            _coinsNumber.TextRenderer.Text = amountOfCoins.ToCommaSeparatedString();

            if (amountOfCoins != amountWithoutDiscount && amountWithoutDiscount != 0)
            {
                Switch_Show();

                _was_coins.TextRenderer.Text = amountWithoutDiscount.ToCommaSeparatedString();
                // The cross line is sized after the old amount's text is set, because its width
                // comes from that text's bounds.
                RenderCrossLine();
            }
            else
            {
                Switch_Hide();
            }
        }

        private void RenderCrossLine()
        {
            float line = _was_coins.TextLineRenderer.TextBounds.Width + 10f;

            _cross_line.NinePatchRenderer.Size = new Size((int)line, _cross_line.NinePatchRenderer.Size.Height);
            _cross_line.TransformModel.Origin = new Vector2D(line / 2f, 0f);
        }

        private void SetCost(double cost)
        {
            // InvariantCulture keeps '.' as the decimal separator whatever the device culture is.
            // For example, 4.99 gives "$4.99" and 5 gives "$5" with no decimals.
            _txt_price.TextRenderer.Text = "$" + cost.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Each wrapper from here down sends one event to one node's state machine. Each string
        /// matches a constant in States.
        /// </summary>
        public void BuyCoinsButtonNewLook_NoSoundHover()
        {
            _buyCoinsButtonNewLook.StateMachine.SendEvent("noSoundHover");
        }

        public void BuyCoinsButtonNewLook_YesSoundHover()
        {
            _buyCoinsButtonNewLook.StateMachine.SendEvent("yesSoundHover");
        }

        public void BuyCoinsButtonNewLook_Up()
        {
            _buyCoinsButtonNewLook.StateMachine.SendEvent("up");
        }

        public void ButtonStatesContainerNewLook_UsualBuyCoins()
        {
            _buttonStatesContainerNewLook.StateMachine.SendEvent("usualBuyCoins");
        }

        public void ButtonStatesContainerNewLook_BoostedBuyCoins()
        {
            _buttonStatesContainerNewLook.StateMachine.SendEvent("boostedBuyCoins");
        }

        public void ButtonStatesContainerNewLook_NotBoostedBuyCoins()
        {
            _buttonStatesContainerNewLook.StateMachine.SendEvent("notBoostedBuyCoins");
        }

        public void ButtonStatesContainerNewLook_UltraBoostedBuyCoins()
        {
            _buttonStatesContainerNewLook.StateMachine.SendEvent("ultraBoostedBuyCoins");
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent("up");
        }

        public void TelraniaRewards_Hide()
        {
            _telraniaRewards.StateMachine.SendEvent("hide");
        }

        public void TelraniaRewards_Show()
        {
            _telraniaRewards.StateMachine.SendEvent("show");
        }

        public void Switch_Hide()
        {
            _switch.StateMachine.SendEvent("hide");
        }

        public void Switch_Show()
        {
            _switch.StateMachine.SendEvent("show");
        }

        public void Disclaimer_Off()
        {
            _disclaimer.StateMachine.SendEvent("off");
        }

        public void Disclaimer_On()
        {
            _disclaimer.StateMachine.SendEvent("on");
        }

        /// <summary>
        /// Finds nodes by id. The nested lookups search under a parent found earlier in this
        /// method, so each parent must resolve first. base.InitializeComponents runs only after all
        /// these fields are filled.
        /// </summary>
        protected override void InitializeComponents()
        {
            _background = _sceneObject.FindById<ControlNode>("Background");
            _buyCoinsButtonNewLook = _sceneObject.FindById<ButtonNode>("BuyCoinsButtonNewLook");
            _boostModeHolder = _sceneObject.FindById<ControlNode>("boostModeHolder");
            _closeBtn = _sceneObject.FindById<ButtonNode>("CloseBtn");
            _coinsText = _sceneObject.FindById<ControlNode>("CoinsText");
            _benefits_placeholder = _sceneObject.FindById<ControlNode>("benefits_placeholder");
            _telraniaRewards = _sceneObject.FindById<ControlNode>("telraniaRewards");
            _txt_price = _sceneObject.FindById<BitmapTextNode>("txt_price");
            _timer = _sceneObject.FindById<BitmapTextNode>("timer");
            _switch = _sceneObject.FindById<ControlNode>("Switch");
            _tooltip_placeholder = _sceneObject.FindById<ControlNode>("tooltip_placeholder");
            _popup_bounds = _sceneObject.FindById<ControlNode>("popup_bounds");
            _disclaimer = _sceneObject.FindById<ControlNode>("disclaimer");
            _bg_default = _background.FindById<ControlNode>("bg_default");
            _buttonStatesContainerNewLook = _buyCoinsButtonNewLook.FindById<ControlNode>("buttonStatesContainerNewLook");
            _placeholder_close_up = _closeBtn.FindById<ContainerNode>("placeholder_close_up");
            _placeholder_close_down = _closeBtn.FindById<ContainerNode>("placeholder_close_down");
            _coinsNumber = _coinsText.FindById<BitmapTextNode>("CoinsNumber");
            _was_coins = _switch.FindById<BitmapTextNode>("was_coins");
            _cross_line = _switch.FindById<NinePatchNode>("cross_line");
            _disclaimerText = _disclaimer.FindById<BitmapTextNode>("disclaimerText");

            base.InitializeComponents();
        }
    }
}
