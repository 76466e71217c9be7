/*
 * Registers the fake-reel services with Autofac, one instance per lifetime scope. These are the
 * fake reels config taken from the resolved Slot283Config, the component, the calculator, and a
 * provider and multi-engine controller exposed through the shared fake reels interfaces.
 */
using Autofac;
using TelmeRia.Shared.Slot.FakeReels;
using TelmeRia.Slot.Slot.Slot283.Configs;
using TelmeRia.Slot.Slot.Slot283.FakeReels;
namespace TelmeRia.Slot.Slot.Slot283.Modules
{
	public class Slot283FakeReelsModule : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			// Resolving this type yields the FakeReelsConfig property of the scope's
			// Slot283Config.
			builder.Register((IComponentContext c) => c.Resolve<Slot283Config>().FakeReelsConfig).InstancePerLifetimeScope();
			builder.RegisterType<Slot283FakeReelsComponent>().InstancePerLifetimeScope();
			builder.RegisterType<Slot283FakeReelsProvider>().As<IFakeReelsProvider>().InstancePerLifetimeScope();
			builder.RegisterType<Slot283FakeReelsCalculator>().InstancePerLifetimeScope();
			builder.RegisterType<MultiEngineFakeReelsController>().As<IFakeReelsController>().InstancePerLifetimeScope();
		}
	}
}
