/*
 * Checks two parts of the personal-offer benefit code: how BenefitsProvider hands a benefit to
 * listeners of its type, and how a boost indicator picks its look from a BoostType. The provider
 * test adds the benefit before any listener exists, which shows that a late listener is still
 * served, and then removes it. The indicator test drives a recording subclass through a sequence
 * of states and compares the looks it logged.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Scene.V3;
using Xunit;
using ZALVETIA.Common.Model.BoostMode.Model;
using ZALVETIA.Common.UserInterface.BoostMode.Indicator;
using ZALVETIA.Common.UserInterface.Popups.PersonalOffers2.Benefits;

namespace BrivaRix.Tests.Zalvetia
{
    public class OfferBenefitsTests
    {
        /// <summary>
        /// Records each look the base class asks for as a string in Looks, so the order of state
        /// changes can be asserted; it supplies an empty set of multiplier texts.
        /// </summary>
        private sealed class Indicator : BoostIndicatorBaseUiControl
        {
            public readonly List<string> Looks = new List<string>();

            public Indicator() : base(new ContainerNode(new Game()))
            {
            }

            protected override IReadOnlyCollection<BitmapTextNode> MultiplierTextCollection => new BitmapTextNode[0];

            public override void Show() => Looks.Add("show");

            public override void Hide() => Looks.Add("hide");

            protected override void BoostState() => Looks.Add("boosted");

            protected override void UltraBoostState() => Looks.Add("ultra_boosted");
        }

        [Fact]
        public async Task ListenersOfABenefitTypeGetItWhenSetLateAndNullWhenRemoved()
        {
            var provider = new BenefitsProvider();
            var benefit = new BoostOfferBenefit(new Dictionary<int, BoostIndicatorBaseUiControl>(), BoostType.Boost);
            await provider.AddBenefitAsync(benefit);

            var received = new List<BoostOfferBenefit>();
            // The listener joins after the benefit is already set, yet the expected list starts
            // with that benefit, so adding a listener delivers the current value at once.
            provider.AddBenefitListener<BoostOfferBenefit>(received.Add);
            provider.RemoveBenefit<BoostOfferBenefit>();

            // Removal reaches the same listener as a null entry after the benefit.
            Assert.Equal(new[] {benefit, null}, received);
            Assert.False(provider.HasBenefit<BoostOfferBenefit>());
        }

        [Fact]
        public void BoostIndicatorTakesTheLookOfTheBoostTypeAndKeepsItForNone()
        {
            var indicator = new Indicator();

            indicator.SetBoostModeState(BoostType.UltraBoost);
            // None adds nothing to Looks, not even show or hide, so the ultra look from the step
            // above stays in place.
            indicator.SetBoostModeState(BoostType.None);
            indicator.SetBoostModeState(BoostType.Boost);

            Assert.Equal(new[] {"ultra_boosted", "boosted"}, indicator.Looks);
        }
    }
}
