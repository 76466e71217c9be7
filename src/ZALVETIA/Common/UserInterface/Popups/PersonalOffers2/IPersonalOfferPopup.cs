/*
 * Declares the personal offer popup, which returns bool. It receives an IPersonalOffer through
 * InitializeAsync. Separately it can be given benefit and tooltip controllers, an
 * IBenefitsProvider and promocodes. Update is called on its own, and acceptance arrives through
 * AcceptOfferClicked with an optional payload.
 */
using System;
using System.Collections.Generic;
using ZALVETIA.Common.Model.BenefitIcons;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Model;
using Slots.Common.API.Model.Payments;
using Slots.Common.Navigation;
using Slots.Common.StagesBase;
using Task = System.Threading.Tasks.Task;
using Slots.Common.MachinePurchase;
using ZALVETIA.Common.Model.Promocode;

namespace ZALVETIA.Common.UserInterface.Popups.PersonalOffers2
{
    public interface IPersonalOfferPopup : IPopupV3<bool>, IChangeOrientationSupport, INavigationBackSupport
    {
        event Action<Option<object>> AcceptOfferClicked;

        Task InitializeAsync(IPersonalOffer offer);

        /// <summary>
        /// All three parameters default to null, so a caller can pass any subset, for example only
        /// benefit controllers.
        /// </summary>
        void AddBenefitControllers(IList<IBenefitsController> benefitsControllers = null,
            IList<IBenefitsTooltipController> tooltipControllers = null,
            IMachineFeaturesBenefitWidgetFactory widgetFactory = null);

        void ProvideBenefits(IBenefitsProvider benefitsProvider);
        void ProvidePromocodes(IList<PromocodeInfo> promocodes);

        void Update();
    }
}
