using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Payments;
using Slots.Common.MachinePurchase;
using Slots.Common.Timer;
using ZALVETIA.Common.Model.BenefitIcons;
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;
using ZALVETIA.Common.Model.Promocode;
using ZALVETIA.Common.UI.UserInterface.Popups.PersonalOffers2.Benefits;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Model;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Templates
{
    /// <summary>
    /// What the personal offer templates share: the offer and the option shown (the offer's default
    /// one), the benefits provider, controllers and promocodes the popup is handed, and the
    /// countdown to the end of the sale. The calls come in the order of IPersonalOfferPopup:
    /// InitializeAsync, then AddBenefitControllers, then ProvideBenefits (which subscribes the
    /// template to the benefits) and ProvidePromocodes.
    /// </summary>
    public abstract class PersonalOfferPopupBase : PopupV3<bool>, IPersonalOfferPopup
    {
        private IPersonalOffer _offer;
        private CountdownWrapper _salesCountdown;

        protected PersonalOfferPopupBase(ContainerNode node)
            : base(node)
        {
        }

        public abstract event Action<Option<object>> AcceptOfferClicked;

        public abstract Task InitializeAsync(IPersonalOffer offer);

        /// <summary>
        /// Setting the offer picks its default option.
        /// </summary>
        protected IPersonalOffer Offer
        {
            get => _offer;
            set
            {
                _offer = value;
                PickedOption = value == null ? null : PersonalOfferOptionsHelper.GetDefault(value);
            }
        }

        protected Option<object> PickedOption { get; private set; }

        protected IBenefitsProvider BenefitsProvider { get; private set; }

        /// <summary>
        /// A template shows one row of benefits and one tooltip: the first controller of each list.
        /// </summary>
        protected IBenefitsController BenefitsController { get; private set; }

        protected IBenefitsTooltipController TooltipController { get; private set; }

        protected IMachineFeaturesBenefitWidgetFactory BenefitWidgetFactory { get; private set; }

        protected IList<PromocodeInfo> Promocodes { get; private set; }

        public void AddBenefitControllers(IList<IBenefitsController> benefitsControllers = null,
            IList<IBenefitsTooltipController> tooltipControllers = null,
            IMachineFeaturesBenefitWidgetFactory widgetFactory = null)
        {
            BenefitsController = benefitsControllers?.FirstOrDefault();
            TooltipController = tooltipControllers?.FirstOrDefault();
            BenefitWidgetFactory = widgetFactory;
        }

        public void ProvideBenefits(IBenefitsProvider benefitsProvider)
        {
            BenefitsProvider = benefitsProvider;
            SubscribeBenefits();
        }

        public void ProvidePromocodes(IList<PromocodeInfo> promocodes)
        {
            Promocodes = promocodes;
        }

        /// <summary>
        /// Fills the popup again from its offer, whose data has changed.
        /// </summary>
        public void Update()
        {
            InitializeAsync(Offer);
        }

        protected abstract void SubscribeBenefits();

        protected abstract void UnsubscribeBenefits();

        /// <summary>
        /// The icons of the benefits the provider holds for the picked option's page, in the order
        /// the benefit icons are listed (IBenefitIconsStateVisitor); a benefit without a state for
        /// the page adds nothing.
        /// </summary>
        protected IList<IBenefitIconState> BuildBenefits()
        {
            var benefits = new List<IBenefitIconState>();
            if (BenefitsProvider == null || PickedOption == null)
            {
                return benefits;
            }

            var page = PickedOption.PageAttributeId;
            Add(benefits, BenefitsProvider.GetBenefit<BoxOfferBenefit>()?.BoxInfos, page);
            Add(benefits, BenefitsProvider.GetBenefit<ChestOfferBenefit>()?.BenefitInfos, page);
            Add(benefits, BenefitsProvider.GetBenefit<MgapOfferBenefit>()?.MgapStates, page);
            Add(benefits, BenefitsProvider.GetBenefit<TrsOfferBenefit>()?.TrsPoints, page);
            Add(benefits, BenefitsProvider.GetBenefit<BoostOfferPurchaseBenefit>()?.BoostStates, page);
            Add(benefits, BenefitsProvider.GetBenefit<ExtraPicksOfferBenefit>()?.ExtraPicks, page);
            Add(benefits, BenefitsProvider.GetBenefit<SkipMissionCardOfferBenefit>()?.SkipCardAmount, page);
            var stampCard = BenefitsProvider.GetBenefit<StampCardOfferBenefit>()?.State;
            if (stampCard != null)
            {
                benefits.Add(stampCard);
            }
            Add(benefits, BenefitsProvider.GetBenefit<ExtraNewPicksOfferBenefit>()?.ExtraWheels, page);
            Add(benefits, BenefitsProvider.GetBenefit<TreatPointsBenefit>()?.TreatPoints, page);
            Add(benefits, BenefitsProvider.GetBenefit<PetProgressBoostBenefit>()?.PetProgressBoost, page);
            if (BenefitsProvider.GetBenefit<MachineFeatureBenefit>()?.MachineFeatures?.TryGetValue(page, out var features) == true)
            {
                benefits.AddRange(features);
            }
            Add(benefits, BenefitsProvider.GetBenefit<CraftingJokerBoxBenefit>()?.BoxInfos, page);
            Add(benefits, BenefitsProvider.GetBenefit<WheelOfferBenefit>()?.WheelBenefits, page);
            Add(benefits, BenefitsProvider.GetBenefit<ExpressSuperBonusBenefit>()?.ExpressSuperBonusStates, page);
            Add(benefits, BenefitsProvider.GetBenefit<ExternalBonusGameBenefit>()?.ExternalBonusGameStates, page);
            Add(benefits, BenefitsProvider.GetBenefit<DigitDashBoosterBenefit>()?.DigitDashBooster, page);
            Add(benefits, BenefitsProvider.GetBenefit<PetAccesoryBenefit>()?.PetAccessoryStates, page);
            Add(benefits, BenefitsProvider.GetBenefit<PetWashMeBenefit>()?.IconStates, page);
            Add(benefits, BenefitsProvider.GetBenefit<PalaceScapesBoxOfferBenefit>()?.ScapesBoxInfos, page);
            Add(benefits, BenefitsProvider.GetBenefit<GoldenWheelBenefit>()?.GoldenWheelStates, page);
            Add(benefits, BenefitsProvider.GetBenefit<GamePassBenefit>()?.IconStates, page);
            return benefits;
        }

        /// <summary>
        /// Shows the time left of the sale in the text, once a second, until endTime.
        /// </summary>
        protected void InitSalesCountdown(DateTime endTime, BitmapTextNode timer)
        {
            _salesCountdown = _salesCountdown ?? new CountdownWrapper(Game);
            _salesCountdown.Initialize(left => timer.TextRenderer.Text = left.ToTimeWithTotalHoursString(), endTime);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (BenefitsProvider != null)
                {
                    UnsubscribeBenefits();
                }
                _salesCountdown?.Dispose();
            }

            base.Dispose(disposing);
        }

        private static void Add<T>(List<IBenefitIconState> benefits, IDictionary<int, T> states, int page)
            where T : IBenefitIconState
        {
            if (states != null && states.TryGetValue(page, out var state) && state != null)
            {
                benefits.Add(state);
            }
        }
    }
}
