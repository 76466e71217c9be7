/*
 * Builds the Autofac registrations for a slot game on CommonComponentsBuilderModule. It replaces
 * the spin listener, network provider factory, action plan builder, start bonus and footer with
 * game-specific types, and adds feature components. Several lambda registrations read from a
 * shared Slot111Helper or from other services in the same scope. Because every registration is per
 * lifetime scope, those lambdas and the rest of the game see the same helper, parameters and
 * footer instances.
 */
using System.Collections.Generic;
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.StartSlot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.Slot.Slot111;
using TelmeRia.Slot.Slot.Slot94;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Managers;
using Monosyne;
using TelmeRia.Core.ReelNetAPI;


namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot111BuilderModule : CommonComponentsBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // The base registrations come first, so registrations below for the same service
            // override them, since Autofac uses the last one.
            base.Load(builder);
            builder.RegisterType<Slot111Params>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<Slot111SpinGameLogicComponentListener>().As<SpinGameLogicComponentListener>().InstancePerLifetimeScope();
            builder.RegisterType<StaticLinesBetManager>().As<GameFeatureManager>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Game111NetAPIProviderFactory>().As<IProviderFactory>().InstancePerLifetimeScope();
            builder.RegisterType<Slot111ActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot111StartBonusComponent>().As<StartBonusComponent>().InstancePerLifetimeScope();
            // ReelEngineComponent is built directly with the literal true. It is registered only
            // under its own type.
            builder.Register(c => new ReelEngineComponent(true)).InstancePerLifetimeScope();
            builder.RegisterType<Slot111FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ReferenceAnticipatorsActivatorComponent>().As<AnticipatorsActivatorComponent>().InstancePerLifetimeScope();
            // The wild icons come from whatever IGraphicsSlotParams resolves to, which is
            // Slot111Params above. The footer argument is the scope's FooterComponent, so the
            // activator works on the same Slot111FooterComponent instance as the rest of the
            // scope.
            builder.Register(
                c => new Slot111WildActivatorComponent(5, c.Resolve<IGraphicsSlotParams>().WildIcons, 1, new List<int>() { 1, 2, 3, 4 }, c.Resolve<FooterComponent>())).InstancePerLifetimeScope();
            builder.Register(c => new RandomVoiceComponent(9)) .InstancePerLifetimeScope();
            builder.RegisterType<Slot111ProgressiveComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot111FreeSpinsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot111TooltipComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot111RandomMultiplierComponent>().InstancePerLifetimeScope();
            // Slot111Helper is registered further down. Order does not matter, because this lambda
            // runs only when the component is resolved after the container is built. The second
            // argument is passed as null.
            builder.Register(c => new DefaultIconsDrawOrderComponent(c.Resolve<Slot111Helper>().IconsOrder, null)).InstancePerLifetimeScope();
            builder.Register(c => new AnticipatorIconActivatorComponent(c.Resolve<Slot111Helper>().AnticipationIconId)).InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            builder.Register(c => new ScaleComponent(new Vector2D(-37f, 0f), new Vector2D(1.1f, 1.1f))).InstancePerLifetimeScope();
            builder.RegisterType<StartSlotAnimationV3Component>().InstancePerLifetimeScope();
            // Both lambdas above depend on this registration. Being per scope, they read
            // IconsOrder and AnticipationIconId from one helper instance.
            builder.RegisterType<Slot111Helper>().InstancePerLifetimeScope();
        }
    }
}
