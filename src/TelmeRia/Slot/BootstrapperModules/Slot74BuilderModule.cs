/*
 * Registers one slot game's components on top of the common components module, adding a
 * respin-capable footer, princess, line and respin animations, sticky wilds and a wild activator.
 * Slot74Params and the sticky wild component are exposed as their own types so the wild
 * activator's factory can fetch them directly. Per-lifetime-scope sharing means the activator
 * works with the same instances other consumers get.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.StartSlot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot74;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using System.Collections.Generic;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot74BuilderModule : CommonComponentsBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.Register(c => new ScaleComponent(new Vector2D(-39, 0), new Vector2D(1.1f, 1.1f))).InstancePerLifetimeScope();

            builder.RegisterType<StaticLinesBetManager>().AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();
            builder.RegisterType<Slot74Params>().AsSelf().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<FooterComponentWithReSpin>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<StartSlotAnimationV3Component>().WithParameter(new TypedParameter(typeof(string), "sound")).InstancePerLifetimeScope();
            // Constructed with fixed asset paths, animation names and a float, bypassing
            // constructor injection.
            builder.Register(c => new CustomExtraWinComponent("slot/popups/bigwin/scene.object", "show", "slot/popups/megawin/scene.object", "anim", 0.5f)).InstancePerLifetimeScope();
            builder.RegisterType<Slot74PrincessComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot74LineAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot74ActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot74ReSpinAnimationComponent>().InstancePerLifetimeScope();
            // The TypedParameter fills the component's List<int> constructor parameter with the
            // values 2 and 12.
            builder.RegisterType<Slot74StickyWildComponent>().WithParameter(new TypedParameter(typeof(List<int>), new List<int>() { 2, 12 })).InstancePerLifetimeScope();
            // Resolving Slot74Params and Slot74StickyWildComponent relies on their own-type
            // registrations above; the remaining literal arguments are passed unchanged.
            builder.Register(c => new Slot74WildActivatorComponent(5, c.Resolve<Slot74Params>().WildIcons, c.Resolve<Slot74StickyWildComponent>(), 1, new List<int> {1,2,3})).As<CommonWildActivatorComponent>().InstancePerLifetimeScope();
        }
    }
}
