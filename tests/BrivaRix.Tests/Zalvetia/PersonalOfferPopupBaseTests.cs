/*
 * Checks how PersonalOfferPopupBase ties an offer's picked option to the benefits it shows. The
 * popup gets the offer first and a BenefitsProvider later. From that point it picks the default
 * option, subscribes to benefits once and builds the icon states stored under the picked option's
 * PageAttributeId. Dispose reverses the subscription. Both benefits hold a separate icon state for
 * pages 3 and 7, so a wrong page shows up as a different instance.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.API.Model.Payments;
using Xunit;
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Model;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Templates;

namespace BrivaRix.Tests.Zalvetia
{
    public class PersonalOfferPopupBaseTests
    {
        private class Offer : IPersonalOffer
        {
            public string AssetKey => "po";
            public PaymentPage<object> PaymentPage { get; set; }
            public DateTime EndTime => DateTime.MaxValue;
            public bool TakeOrLeave => false;
        }

        /// <summary>
        /// Exposes the protected BuildBenefits and PickedOption to the test and counts subscribe
        /// and unsubscribe calls, so a balanced pair leaves Subscribed at zero.
        /// </summary>
        private class Popup : PersonalOfferPopupBase
        {
            public int Subscribed;
            public Popup() : base(new ContainerNode(new Game())) { }
            public override event Action<Option<object>> AcceptOfferClicked;
            public override Task InitializeAsync(IPersonalOffer offer)
            {
                Offer = offer;
                return Task.CompletedTask;
            }
            protected override void SubscribeBenefits() => Subscribed++;
            protected override void UnsubscribeBenefits() => Subscribed--;
            public IList<IBenefitIconState> Benefits() => BuildBenefits();
            public Option<object> Picked => PickedOption;
        }

        /// <summary>
        /// PageAttributeId links an option to the page keys in the benefits' dictionaries.
        /// </summary>
        private static Option<object> Coins(int page, bool isDefault = false) => new Option<object>
        {
            DefaultOption = isDefault,
            PageAttributeId = page,
            Bundle = new Bundle<object> { BundleItems = new List<BundleItems<object>> { new BundleItems<object> { SkuId = 0, Quantity = 1000 } } }
        };

        [Fact]
        public async Task BenefitsShownAreThoseOfThePickedOptionsPage()
        {
            var picked = Coins(7, true);
            var offer = new Offer { PaymentPage = new PaymentPage<object> { Options = new List<Option<object>> { Coins(3), picked } } };
            var trs = new TrsBenefitIconState();
            var mgap = new MgapBenefitIconState();
            var provider = new BenefitsProvider();
            await provider.AddBenefitAsync(new MgapOfferBenefit(new Dictionary<int, MgapBenefitIconState> { { 3, new MgapBenefitIconState() }, { 7, mgap } }));
            await provider.AddBenefitAsync(new TrsOfferBenefit(new Dictionary<int, TrsBenefitIconState> { { 3, new TrsBenefitIconState() }, { 7, trs } }));
            var popup = new Popup();

            await popup.InitializeAsync(offer);
            // Before a provider is given there is nothing to build from, so the list is empty and
            // the call does not fail.
            Assert.Empty(popup.Benefits());
            popup.ProvideBenefits(provider);

            Assert.Same(picked, popup.Picked);
            Assert.Equal(1, popup.Subscribed);
            // Both states are the instances stored under key 7, the picked option's page, and they
            // come in the order mgap then trs.
            Assert.Equal(new IBenefitIconState[] { mgap, trs }, popup.Benefits());
            popup.Dispose();
            Assert.Equal(0, popup.Subscribed);
        }
    }
}
