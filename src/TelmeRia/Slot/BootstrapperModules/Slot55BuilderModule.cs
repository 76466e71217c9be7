/*
 * Registers Slot55's components in Autofac after CommonComponentsBuilderModule. The random wild
 * component is built around the mammoth component instance of the same scope, so both work on one
 * shared object.
 */
using Autofac;
using TelmeRia.Slot.Slot.Slot55;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine;
using Slots.Common.Utils;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.BootstrapperModules {
    public class Slot55BuilderModule : CommonComponentsBuilderModule {
        protected override void Load(ContainerBuilder builder) {
            base.Load(builder);
            builder.RegisterType<Slot55SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<Slot55MammothComponent>().WithParameter(TypedParameter.From("slot/mammoth.object"))
                .InstancePerLifetimeScope();

            builder.Register(c => new CommonHideIconUnderWildActivatorComponent(5, new IconDescr(2, 2).GetArray()))
                .InstancePerLifetimeScope();
            // c.Resolve returns the scope's single Slot55MammothComponent, so this component and
            // any other user of it share one object.
            builder.Register(c => new Slot55RandomWildComponent(19, c.Resolve<Slot55MammothComponent>(), new int[]{2}))
                .InstancePerLifetimeScope();
            builder.RegisterType<ShakeSlotComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
        }
    }
}
