/*
 * Sets up the game services for machine 238 in an Autofac container by adding to what the
 * multi-engine base module registers. Load first runs the base registrations, then adds
 * state-machine modules, slot parameters, a config loaded by MachineId, and components for landing
 * icons, spinning, animation, the footer and layout. The config is exposed as ILandingIconsConfig,
 * and the sticky-icon, landed-icon and landing-animator registrations all read their icon ids from
 * it. Almost every registration is one instance per lifetime scope, so components resolved in the
 * same scope share these objects.
 */
using Autofac;
using Autofac.Builder;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.BootstrapperModules.GameStateMachine;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Popups.MegaWin.StateMachine;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.SpinRequestor;
using TelmeRia.Shared.Slot.SlotCommon.Slot238.Config;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot129;
using TelmeRia.Slot.Slot.Slot213.Components;
using TelmeRia.Slot.Slot.Slot238;
using TelmeRia.Slot.SlotCommon;
using Slots.Common.StagesBase;
using System.Linq;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot238BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Virtual so a derived module can reuse all of these registrations under another id; both
        /// the config load and the spin requestor read it.
        /// </summary>
        protected virtual int MachineId => 238;
        protected override void Load(ContainerBuilder builder)
        {
            // Runs first because in Autofac the last registration of a service becomes the
            // default, so anything below replaces a base registration of the same service type.
            base.Load(builder);
            builder.RegisterModule<GenericGameStateMachineModule<SpinResponse>>();
            builder.RegisterModule<ExtraWinStateBehaviorModule<SpinResponse>>();
            builder.RegisterModule<StateMachineExtraWinPopupModule>();
            // Other IStateMachineBehavior registrations stay available as a collection, and this
            // one is added to it.
            builder.RegisterType<ExtraWinStateTransitionBehavior<SpinResponse>>()
                .As<IStateMachineBehavior>()
                .InstancePerLifetimeScope();
            builder.RegisterType<NewGameStateMachineAdapterComponent>()
                .As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();

            builder.Register(c => PostConstructionFactory.Create(() => new Slot238SlotParams()))
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();
            // Registered both as itself and as ILandingIconsConfig, so within one scope every
            // consumer below gets the same loaded config.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot238Config>(MachineId))
                .AsSelf()
                .As<ILandingIconsConfig>()
                .InstancePerLifetimeScope();
            // Takes the last Normal landing icon and the first Wild one, for example Normal [3, 5,
            // 7] and Wild [10, 11] give 7 and 10. Last and First throw if either list is empty.
            builder.Register(c => new Slot238StickyIconComponent(
                    c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.Normal].Last(),
                    c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.Wild].First()))
                .InstancePerLifetimeScope();

            builder.Register(c => new MultiEngineReelEngineComponent(true))
                .As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();
            // Joins the Normal icons and then the Wild icons into one array, keeping order and
            // duplicates, for example [3, 5] and [10] give [3, 5, 10].
            builder.Register(c => new LandedIconComponent(c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.Normal].Concat(c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.Wild]).ToArray(), "anim", "anticipation", "transition"))
                .InstancePerLifetimeScope();
            // Gets only the Normal icons, so Wild icons are not passed to this animator.
            builder.Register(c => new BaseSingleLandingAnimationComponent<Slot129ScatterLandingAnimator>(false, c.Resolve<ILandingIconsConfig>().LandingIcons[LandingIconType.Normal].ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            // The constructor arguments are positional, so their order must match its signature;
            // MachineId and -1 come last.
            builder.Register(c => new MultiEngineSpinRequestor(
                    c.Resolve<ISpinFacadeProvider>(),
                    c.Resolve<ICheatAreaProvider>(),
                    c.Resolve<IMultiplierDataProvider>(),
                    c.Resolve<IBetManagerProvider>(),
                    c.Resolve<IStageHolder>(),
                    c.Resolve<IMultiEngineResponseHolder>(),
                    c.Resolve<IMultiEngineReelMapping>(),
                    c.Resolve<IMultiReelEngine>(),
                    c.Resolve<IMultiEngineSlotParams>(),
                    c.Resolve<IResponseProvider<SpinResponse>>(),
                    MachineId,
                    -1))
                .As<ISpinRequestor<SpinResponse>>()
                .InstancePerLifetimeScope();

            // Select pairs each string with its index, so the four strings go to constructor
            // parameters 0 to 3 in order, with the empty string last.
            builder.RegisterType<Slot238CustomBackgroundComponent>()
                .WithParameters(new[]{"reels_bg", "state_0", "state_", ""}.Select((i, index) => new PositionalParameter(index, i)))
                .InstancePerLifetimeScope();

            // Reuses the regular spin animation of machine 213 as this machine's
            // RegularSpinAnimationComponent.
            builder.RegisterType<Slot213RegularSpinAnimationComponent>()
                .As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot238FreeSpinsAnimationComponent>()
                .As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot238ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();

            builder.RegisterType<CompositeLandingAnimatorComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<MultiEngineDefaultReelEngineComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot238FooterWithTotalWinComponent>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>()
                .As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot238StartSlotPopupComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot238ProgressBarComponent>()
                .InstancePerLifetimeScope();
        }
    }
}
