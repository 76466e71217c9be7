/*
 * Checks, inside the shared app container, that a SlotBootstrapper loading Slot292BuilderModule
 * serves through IConditionProvider the conditions registered by both of that module's registrars.
 * The test belongs to the AppContainerTests collection, so xUnit does not run it in parallel with
 * the other tests in that collection.
 */
using Autofac;
using BrivaRix.Tests.Zalvetia;
using TelmeRia.Core.Conditions;
using TelmeRia.PririTix.Components;
using TelmeRia.Slot.BootstrapperModules;
using Xunit;

namespace BrivaRix.Tests.TelmeRia
{
    [Collection(nameof(AppContainerTests))]
    public class ConditionProviderTests
    {
        /// <summary>
        /// Slot292's module keeps two registrars, Slot270's and its own; nobody calls them, the provider does.
        /// </summary>
        [Fact]
        public void EveryRegistrarOfTheMachineHasRegisteredItsConditionsWhenTheFirstIsRead()
        {
            AppContainerTests.InTheApp(container =>
            {
                // The bootstrapper is registered as externally owned, so the scope does not
                // dispose it; the using declaration on the next line does.
                using var scope = container.BeginLifetimeScope(b => b.RegisterType<SlotBootstrapper>().ExternallyOwned());
                using var bootstrapper = scope.Resolve<SlotBootstrapper>();
                bootstrapper.LoadModule(new Slot292BuilderModule());
                var conditions = bootstrapper.Resolve<IConditionProvider>();

                // One condition name per registrar; both are expected to be there once the
                // provider is read.
                Assert.IsAssignableFrom<ICondition>(conditions.GetCondition<ICondition>("IsSuperFreeSpins"));
                Assert.IsAssignableFrom<ICondition>(conditions.GetCondition<ICondition>("IsScatter"));
            });
        }
    }
}
