/*
 * Autofac module for slot machine 114, built on CommonGameStateMachineBuilderModule. It supplies
 * graphics params pinned to scene version V3, maps shared service types to their concrete
 * components, and configures sound, draw order, jackpot and scale components with literal
 * constructor data. Each registration is per lifetime scope.
 */
using Autofac;
using ContentSystem.Scenes;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components.DrawOrder;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Components.InnerTickableJackpot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.Slot.Slot114;
using TelmeRia.Slot.SlotCommon;
using Monosyne;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot114BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // The base module registers first, so the registrations below supply the
            // implementations for any shared services they also map.
            base.Load(builder);

            //System
            builder.Register(c =>
                {
                    // A lambda is used here because SceneVersion has to be set through an object
                    // initializer. Every other property keeps its default value.
                    return new DefaultGraphicsSlotParams
                    {
                        SceneVersion = SceneVersion.V3
                    };
                })
                .As<IGraphicsSlotParams>().InstancePerLifetimeScope();

            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ReferenceAnticipatorsActivatorComponent>().As<AnticipatorsActivatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<GameConfigIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();

            //EnvComponents
            builder.RegisterType<Slot114BigVideoActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();

            //UI
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();

            //SlotCommon
            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
            // The same Slot94 activator that the Slot113 module configures, with the int argument
            // set to 0 here.
            builder.RegisterType<Slot.Slot94.AnticipatorIconActivatorComponent>().InstancePerLifetimeScope().WithParameter(TypedParameter.From(0));
            // A one-element array is passed, so only "reels_spin_0" is supplied to this component.
            builder.Register(c => new AlternativeFreeSpinsBgSoundComponent(new string[]
            {
                "reels_spin_0"
            })).InstancePerLifetimeScope();
            builder.Register(c => new StartSlotPopupComponent("default")).InstancePerLifetimeScope();
            
            // The int array { 0 } is passed to this draw-order component. Slot117 passes
            // Slot117Constants.UpperOrderedIcons instead.
            builder.Register(c => new UpperOrderedIconsDrawOrderComponent(new[] { 0 })).InstancePerLifetimeScope();

           
            // The four digit names are passed in a fixed order: mini, minor, major, mega.
            // Reordering the array changes which name sits at each index.
            builder.Register(c => new InnerTickableJackpotPanelComponent(new []{ "digit_mini","digit_minor" , "digit_major" , "digit_mega" })).InstancePerLifetimeScope();
            // Two vectors are passed, (-30, 5) and (1.09, 1.09). Slot115 and Slot117 use the same
            // constructor with their own values.
            builder.Register(c => new ScaleComponent(new Vector2D(-30f, 5f), new Vector2D(1.09f, 1.09f))).InstancePerLifetimeScope();

            // Bound both as GameFeatureManager and as itself, so both lookups share one instance
            // per scope.
            builder.RegisterType<StaticLinesBetManager>().As<GameFeatureManager>().InstancePerLifetimeScope().AsSelf();
        }
    }
}
