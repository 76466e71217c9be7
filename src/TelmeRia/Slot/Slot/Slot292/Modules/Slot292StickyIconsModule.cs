/*
 * Registers the sticky-icon parts for this slot, one instance each per lifetime scope. These are
 * the controller, the Slot270 position provider as ISlotIconsPositionProvider, and the loader,
 * whose string constructor parameter receives "StickyHolder".
 */
namespace TelmeRia.Slot.Slot.Slot292.Modules
{
	using TelmeRia.Slot.Slot.Slot292.StickyIcons;
	using Autofac;
	using TelmeRia.Slot.Slot.Slot270.StickyWatermarks;

	public class Slot292StickyIconsModule : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			builder.RegisterType<Slot292StickyIconsController>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot270IconsPositionProvider>()
				.As<ISlotIconsPositionProvider>()
				.InstancePerLifetimeScope();

			builder.RegisterType<Slot292StickyIconsLoader>()
				.As<ISlot292StickyIconsLoader>()
				.InstancePerLifetimeScope()
				.WithParameter(new TypedParameter(typeof(string), "StickyHolder"));
		}
	}
}
