/*
 * Builds an Autofac container from the common state machine module and checks one thing inside a
 * single lifetime scope. The reel sound model looked up by the regular key, and the one looked up
 * by the free spin name, must each be the same instance as the decorator component resolved
 * directly.
 */
using Autofac;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.SoundsComponents;
using Xunit;

namespace BrivaRix.Tests.Shared
{
    public class ReelSoundModelRegistrationTests
    {
        [Fact]
        public void TheMachinesSoundModelNamesGiveTheScopesRegularAndFreeSpinDecorators()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule<CommonGameStateMachineBuilderModule>();
            using var container = builder.Build();
            using var scope = container.BeginLifetimeScope();

            // Assert.Same passes only if each decorator is shared within the scope rather than
            // created anew on every resolve.
            Assert.Same(scope.Resolve<ReelSoundModelDecoratorComponent>(), scope.ResolveKeyed<IReelSoundModel>(ReelSoundModelType.Regular));
            Assert.Same(scope.Resolve<FreeSpinReelSoundModelDecoratorComponent>(), scope.ResolveNamed<IReelSoundModel>(ReelSoundModelType.FreeSpin));
        }
    }
}
