/*
 * Wires up slot machine 184 in the Autofac container by calling the inherited module's
 * registrations and then adding or replacing the components specific to this machine. A custom
 * Slot184Config is loaded once per lifetime scope, and the factory lambdas below read its icon
 * lists to configure the progress panel, wheel-of-fortune bonus, landed-icon and landing
 * animators. Every registration is InstancePerLifetimeScope, so components that resolve the same
 * type within one scope share a single instance. Nothing runs here, since each lambda executes
 * only when its service is first resolved.
 */
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.Components.DrawOrder;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot184;
using TelmeRia.Slot.Slot.Slot184.Jackpot;
using TelmeRia.Slot.Slot.Slot184.Landing;
using TelmeRia.Slot.Slot.Slot184.Progressive;
using TelmeRia.Slot.Slot.Slot184.Upgrade;
using TelmeRia.Slot.Slot.Slot184.WheelOfFortune;
using TelmeRia.Slot.Slot.Slot144;
using TelmeRia.Slot.Slot.Slot147;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Slots.Common;
using System.Linq;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot184BuilderModule : DynamicGameStateMachineBuilderModule
    {
        /// <summary>
        /// Key passed to LoadCustomConfig to select this machine's configuration.
        /// </summary>
        private int MachineId => 184;

        protected override void Load(ContainerBuilder builder)
        {
            // Runs first, so any service the base module also registers is overridden by the later
            // registration here, because Autofac resolves the last registration for a single
            // service.
            base.Load(builder);

            // The config loads lazily on first resolve in a scope and is then the same object for
            // every lambda below that resolves Slot184Config.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot184Config>(MachineId))
                .AsSelf()
                .InstancePerLifetimeScope();

            // Exposed both as the interface and as the concrete type, and both resolve to one
            // shared instance per scope.
            builder.RegisterType<Slot184SlotParams>()
                .As<IGraphicsSlotParams>()
                .AsSelf()
                .InstancePerLifetimeScope();


            builder.RegisterType<Slot184ProviderFactory>()
                .As<IProviderFactory>()
                .InstancePerLifetimeScope();

            // Each As<Base> line binds a machine-specific or alternative implementation to a
            // shared base service type.
            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RightIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot184GameConfigIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot184FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            // Popup sending and the four animation components below are reused from the Slot147
            // and Slot144 namespaces.
            builder.RegisterType<Slot147PopupEventSenderComponent>().As<PopupEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();

            // animations
            builder.RegisterType<Slot144ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot144RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot144FreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot144BonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();

            // Built by hand because the constructor takes a flag, here true.
            builder.Register(c => new ReelEngineComponent(true))
                .As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();

            // Registered only under its own type, with the sound key "fs_bg_sound".
            builder.Register(c => new Slot184SoundComponent("fs_bg_sound"))
                .InstancePerLifetimeScope();

            // Progress panel
            builder.Register(c => new Slot184ProgressPanel(
                    c.Resolve<Slot184ProgressPanelView>(),
                    c.Resolve<Slot184Config>()))
                .AsSelf()
                .InstancePerLifetimeScope();

            // Resolves the scoped jackpot component registered at the end of this method, so both
            // share one instance.
            builder.Register(c => new Slot184FeatureTransitionComponent(
                    c.Resolve<Slot184JackpotComponent>(),
                    c.Resolve<Slot184Config>()))
                .AsSelf()
                .InstancePerLifetimeScope();

            // Two fixed vectors, (-38, 0) and (1.1, 1.1), are passed to ScaleComponent.
            builder.Register(c => new ScaleComponent(
                    new Vector2D(-38f, 0),
                    new Vector2D(1.1f, 1.1f)))
                .InstancePerLifetimeScope();

            // The panel, this view and the panel component all resolve this one scoped view
            // instance.
            builder.Register(c => new Slot184ProgressPanelView(
                    c.Resolve<IEventAggregator>(),
                    c.Resolve<Slot184Config>(), "progress_panel"))
                .AsSelf()
                .InstancePerLifetimeScope();


            // WithId receives the config's ProgressiveIcons, and the result is registered only as
            // its own type.
            builder.Register(c => new Slot184ProgressPanelComponent(
                c.Resolve<Slot184ProgressPanel>(),
                c.Resolve<Slot184ProgressPanelView>()).WithId(c.Resolve<Slot184Config>().ProgressiveIcons))
                .InstancePerLifetimeScope();

            // Both config resolves return the same scoped instance, and ToList gives the bonus its
            // own copy of JackpotIcons.
            builder.Register(c => new Slot184WheelOfFortuneBonus(
                    c.Resolve<IEventAggregator>(),
                    c.Resolve<Slot184Config>(),
                    c.Resolve<Slot184Config>().JackpotIcons.ToList()))
                .AsSelf()
                .InstancePerLifetimeScope();

            // Uses the config's GongIcons with the "anim" and "anticipation" names.
            builder.Register(c => new LandedIconComponent(
                    c.Resolve<Slot184Config>().GongIcons, "anim", "anticipation"))
                .InstancePerLifetimeScope();

            // GongIcons is copied to an array and the animator is exposed only as
            // ILandingAnimator.
            builder.Register(c => new BaseSingleLandingAnimationComponent<Slot184LandingAnimator>(true, c.Resolve<Slot184Config>().GongIcons.ToArray()))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();

            // These components are registered under their concrete types only.
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot184ReelAnimComponent>().InstancePerLifetimeScope();
            builder.RegisterType<InfoTooltipComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot184GoodFortuneComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<StartSlotPopupComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot184WheelOfFortuneComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot184JackpotComponent>().AsSelf().InstancePerLifetimeScope();
        }
    }
}
