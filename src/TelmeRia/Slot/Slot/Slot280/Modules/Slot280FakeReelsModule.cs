/*
 * Registers the Slot280 fake reels controller and provider as their own types, and
 * DefaultConfigReelsPreparer as the IConfigReelsPreparer, each shared within a lifetime scope.
 */
namespace TelmeRia.Slot.Slot.Slot280.Modules
{
    using Autofac;
    using SlotCommon;

    public class Slot280FakeReelsModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder
                .RegisterType<FakeReels.Slot280FakeReelsController>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<FakeReels.Slot280FakeReelsProvider>()
                .InstancePerLifetimeScope();

            builder
                .RegisterType<DefaultConfigReelsPreparer>()
                .As<IConfigReelsPreparer>()
                .InstancePerLifetimeScope();
        }
    }
}
