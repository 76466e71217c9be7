/*
 * Checks how the registration collection orders its entries. The first type argument is the entry
 * added, moved or replaced; the second is the anchor it goes next to or takes the place of.
 */
using System;
using System.Linq;
using TelmeRia.Shared.PririTix.Components.Bootstrapper;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    public class SlotComponentRegistrationCollectionTests
    {
        private class A { }
        private class B { }
        private class C { }
        private class D { }

        private static string Order(SlotComponentRegistrationCollection c) =>
            string.Concat(c.Registrations.Select(r => r.ComponentType.Name));

        [Fact]
        public void InsertsMovesAndReplacementsKeepTheOrderTheBuildersRelyOn()
        {
            var components = new SlotComponentRegistrationCollection();
            components.Add<A>();
            components.Add<B>();
            components.Add<C>();

            // A moves after C, so ABC becomes BCA.
            components.MoveAfter<A, C>();
            Assert.Equal("BCA", Order(components));

            components.InsertAfter<D, B>("", "", 7);
            components.MoveBefore<A, D>();
            // D goes in after B (BDCA), then A moves before D. D, now third, keeps its parameter
            // 7.
            Assert.Equal("BADC", Order(components));
            Assert.Equal(7, components.Registrations[2].ComponentParameters.Single());

            components.Replace<D, A>("", "second");
            Assert.Equal("BAAC", Order(components));
            // The A that took D's place was given a name, so it counts as a name registration.
            Assert.True(components.Registrations[2].IsNameRegistration);
        }

        [Fact]
        public void AnAnchorThatIsNotInTheListThrowsAndANameMustMatch()
        {
            var components = new SlotComponentRegistrationCollection();
            components.Add<A>("named");

            // A was added with a name, so removing it without one throws. C is absent, so it
            // cannot anchor an insert.
            Assert.Throws<InvalidOperationException>(() => components.Remove<A>());
            Assert.Throws<InvalidOperationException>(() => components.InsertBefore<B, C>());

            components.Remove<A>("named");
            Assert.Empty(components.Registrations);
        }
    }
}
