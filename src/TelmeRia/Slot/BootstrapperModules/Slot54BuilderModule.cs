/*
 * Registers Slot54's components in Autofac after CommonComponentsBuilderModule, covering the start
 * bonus, start animation, scaling, a progressive display and icon draw order. The progressive
 * component depends on the name convention registered just before it, and each service is one
 * instance per lifetime scope.
 */
using Autofac;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.StartSlot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot54;
using TelmeRia.Slot.SlotCommon;
using Slots.Common.Utils;

namespace TelmeRia.Slot.BootstrapperModules {
    public class Slot54BuilderModule : CommonComponentsBuilderModule {

        protected override void Load(ContainerBuilder builder) {
            base.Load(builder);

            builder.RegisterType<Slot54SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            // Replaces the StartBonusComponent service, written with its full namespace, with the
            // Slot54 version.
            builder.RegisterType<Slot54StartBonusComponent>().As<TelmeRia.Slot.Components.StartBonusComponent>().InstancePerLifetimeScope();
            // The string "sound" goes to the constructor parameter of type string.
            builder.RegisterType<StartSlotAnimationV3Component>().WithParameter(TypedParameter.From("sound")).InstancePerLifetimeScope();
            builder.Register(c => new ScaleComponent(new Monosyne.Vector2D(-30, 12), new Monosyne.Vector2D(1.08f, 1.08f))).InstancePerLifetimeScope();
            builder.RegisterType<Slot54ProgressiveNameConvention>().As<IProgressiveNameConvention>().InstancePerLifetimeScope();
            // Resolves SlotUiControlFactory and the Slot54ProgressiveNameConvention registered
            // above from the current scope. The path and the numbers 3 and 4 are fixed constructor
            // arguments.
            builder.Register(c => new Slot54ProgressiveComponent(c.Resolve<SlotUiControlFactory>(), c.Resolve<IProgressiveNameConvention>(),
                "slot/advance.object", 3, 4))
                .InstancePerLifetimeScope();
            builder.RegisterType<DefaultIconsDrawOrderComponent>().WithParameter(TypedParameter.From(0.GetArray())).InstancePerLifetimeScope();
            builder.RegisterType<HideLongStaticsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot54ScatterSelectorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
        }
    }
}
