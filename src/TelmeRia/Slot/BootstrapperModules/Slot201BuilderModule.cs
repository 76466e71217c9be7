/*
 * Reuses every slot 144 registration, then registers SlotCenteringComponentLayout as
 * SlotCenteringComponent, which overrides any earlier default.
 */
using Autofac;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot144;

namespace TelmeRia.Slot.BootstrapperModules
{
	public class Slot201BuilderModule : Slot144BuilderModule
	{
		protected override void Load(ContainerBuilder builder)
		{
			base.Load(builder);
			builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
		}
	}
}
