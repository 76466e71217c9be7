/*
 * Autofac module for slot machine 115, built on CommonComponentsBuilderModule. It reuses
 * Slot66Params configured for a footer without a balance, and adds slot-specific footer,
 * sticky-wild, bush and stacked-animation components. Draw order, scale, start animation and voice
 * components are set up with fixed constructor values.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotParams;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.StartSlot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot115;
using TelmeRia.Slot.Slot.Slot115.Components;
using TelmeRia.Slot.Slot.Slot115.Footer;
using TelmeRia.Slot.Slot.Slot68.Slot11019;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using TelmeRia.Slot.Slot.Slot66;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot115BuilderModule : CommonComponentsBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            
            builder.RegisterType<Slot115FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<StaticLinesBetManager>().As<GameFeatureManager>().InstancePerLifetimeScope().AsSelf();
            
            // TypedParameter.From(FooterType.WithoutBalance) fills the constructor parameter of
            // type FooterType. The rest of the Slot66Params constructor is resolved from the
            // container.
            builder.RegisterType<Slot66Params>().As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope().WithParameter(TypedParameter.From(FooterType.WithoutBalance));
            
            // The int constructor parameter receives 12.
            builder.RegisterType<Slot115StickyWildComponent>().InstancePerLifetimeScope()
                .WithParameter(TypedParameter.From(12));
            
            builder.RegisterType<Slot115ActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            builder.Register(c => new ScaleComponent(new Vector2D(-30f, 12f), new Vector2D(1.08f, 1.08f))).InstancePerLifetimeScope();
            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<GameConfigIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            
            builder.RegisterType<Slot115BushAnimComponent>().InstancePerLifetimeScope();
            // Exposed only as StartSlotAnimationV3Component. The fade variant is built with the
            // name "fly" and 0.6f, and resolving it by its own type would not find this
            // registration.
            builder.Register(c => new StartSlotAnimationWithFadeComponent("fly", 0.6f)).As<StartSlotAnimationV3Component>().InstancePerLifetimeScope();
            // Two single-element int arrays, both { 1 }, are passed to the draw-order component.
            builder.Register(c => new DefaultIconsDrawOrderComponent(new[] { 1 },new[]{1})).InstancePerLifetimeScope();
            
            // The generic argument picks Slot115StackedAnimationComponent, and the component is
            // built with a parameterless constructor.
            builder.Register(c => new SingleStackedAnimComponent<Slot115StackedAnimationComponent>()).InstancePerLifetimeScope();
            
       
            // The int constructor parameter receives 7.
            builder.RegisterType<RandomVoiceComponent>().InstancePerLifetimeScope().WithParameter(TypedParameter.From(7));
        }
    }
}
