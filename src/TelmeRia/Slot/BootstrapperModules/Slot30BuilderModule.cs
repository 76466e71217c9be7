/*
 * Configures machine 30 on the dynamic game-state-machine base. It registers graphics params that
 * hide the footer in the mini game, a custom footer and a scatter-aware background sound, and
 * icon, anticipator and pick scatter-animation components. It also adds a pick-icon scatter game
 * and a bet manager built with a fixed integer.
 */
using Autofac;
using ContentSystem.Scenes;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Slot.ScatterGame;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot3;
using TelmeRia.Slot.Slot.Slot30;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Slots.Common;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot30BuilderModule : DynamicGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // ShowFooterInMiniGame is set to false here, on top of the scene version.
            builder.Register(c =>
                    new DefaultGraphicsSlotParams()
                    {
                        SceneVersion = SceneVersion.Slot31Scene31,
                        ShowFooterInMiniGame = false
                    })
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot30FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.Register(c => new AlternativeBgSoundComponentWithScatter("sound",
                "stop_sound", new[] { "free_spins_bg" })).InstancePerLifetimeScope();

            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();

            builder.RegisterType<AnticipatorsActivatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<PickOnScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();

            // One ScatterType per scope; the scatter game below resolves this same instance, so
            // changing these arguments changes that game's setup.
            builder.Register(_ => new ScatterType(true, 13, "PICK A LIMBO", "back_button")).InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            // Built by hand so that it receives the event aggregator, the scoped ScatterType and
            // the fixed 3 directly.
            builder.Register(c => new PickIconScatterGameWithGameStateMachineComponent(c.Resolve<IEventAggregator>(), c.Resolve<ScatterType>(), 3)).InstancePerLifetimeScope();

            // A single registration exposed both as itself and as GameFeatureManager, so both
            // resolve to the same instance within a scope; the 10 fills its int constructor
            // parameter.
            builder.RegisterType<StaticLinesBetManager>().WithParameter(TypedParameter.From(10)).AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();
        }
    }
}
