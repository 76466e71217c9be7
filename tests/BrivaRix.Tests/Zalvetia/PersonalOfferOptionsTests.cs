/*
 * Checks how PersonalOfferOptionsHelper chooses which options of an offer's payment page are
 * listed and which one is the default. Coins builds each option as a one-item bundle of 1000 coins
 * whose sku data carries a Boost flag. A boosted option takes precedence over one flagged
 * DefaultOption, and without a boost the flag decides.
 */
using System;
using System.Collections.Generic;
using Slots.Common.API.Model.Payments;
using Slots.Common.API.Model.SkuData;
using Xunit;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Model;

namespace BrivaRix.Tests.Zalvetia
{
    public class PersonalOfferOptionsTests
    {
        /// <summary>
        /// Only PaymentPage varies between tests; the other members return constants.
        /// </summary>
        private class Offer : IPersonalOffer
        {
            public string AssetKey => "po";
            public PaymentPage<object> PaymentPage { get; set; }
            public DateTime EndTime => DateTime.MaxValue;
            public bool TakeOrLeave => false;
        }

        private static Option<object> Coins(bool boost, bool isDefault = false) => new Option<object>
        {
            DefaultOption = isDefault,
            Bundle = new Bundle<object>
            {
                BundleItems = new List<BundleItems<object>> { new BundleItems<object> { SkuId = 0, SkuData = new CoinsSkuData { Amount = 1000, Boost = boost } } }
            }
        };

        [Fact]
        public void ABoostedCoinsOptionIsShownInsteadOfThePlainDefault()
        {
            var boosted = Coins(true);
            var offer = new Offer { PaymentPage = new PaymentPage<object> { Options = new List<Option<object>> { Coins(false, true), boosted } } };

            // The plain option that carries DefaultOption is left out entirely, so the list holds
            // just the boosted one.
            Assert.Equal(new[] { boosted }, PersonalOfferOptionsHelper.GetOptions(offer));
            Assert.Same(boosted, PersonalOfferOptionsHelper.GetDefault(offer));
        }

        [Fact]
        public void WithoutABoostTheOptionFlaggedDefaultIsTaken()
        {
            var flagged = Coins(false, true);
            var offer = new Offer { PaymentPage = new PaymentPage<object> { Options = new List<Option<object>> { Coins(false), flagged } } };

            // The flagged option is second in the list, so the default is found by the flag and
            // not by position.
            Assert.Same(flagged, PersonalOfferOptionsHelper.GetDefault(offer));
        }
    }
}
