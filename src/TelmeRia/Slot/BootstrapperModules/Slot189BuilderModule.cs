/*
 * Configures the Autofac container for machine 189, on top of the multi-engine base module. The
 * machine config is registered first, and most later lambdas resolve it. Icon ids, pearl lists and
 * progressive jackpot ids therefore all come from one per-scope config object loaded on first use.
 * Several bindings put Slot137, Slot155 and Slot164 types behind common base types such as
 * FooterComponent and DefaultIconModelComponent. Animation components receive a fixed int of 0
 * through their constructors.
 */
using System.Collections.Generic;
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot119;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Footer;
using TelmeRia.Slot.Slot.Slot155;
using TelmeRia.Slot.Slot.Slot164;
using TelmeRia.Slot.Slot.Slot189;
using TelmeRia.Slot.Slot.Slot189.Animations;
using TelmeRia.Slot.Slot.Slot189.Progressive;
using TelmeRia.Slot.Slot.Slot189.ScatterGame;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot189;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot189BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// This is virtual, so a derived module can load another machine's config while keeping
        /// every registration below. It is read only when the config is first resolved.
        /// </summary>
        protected virtual int MachineId => 189;

        protected override void Load(ContainerBuilder builder)
        {
            // This must run first: Autofac makes the last registration of a service its default,
            // so the bindings below win over base bindings for the same service types.
            base.Load(builder);
            
                       // Loaded lazily by machine id and shared within a scope. The lambdas below
                       // resolve it at activation, so in one scope they all see this same
                       // instance.
                       builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot189Config>(MachineId))
                .As<Slot189Config>().InstancePerLifetimeScope();

            builder.Register(c =>
            {
                return PostConstructionFactory.Create(() => new Slot189SlotParams(c.Resolve<Slot189Config>()));
            }).As<IGraphicsSlotParams>().InstancePerLifetimeScope();

            builder
                .Register(c =>
                {
                    var config = c.Resolve<Slot189Config>();

                    // The scatter icon id comes first, then every pearl id from the respin config.
                    // For example, scatter 10 and pearls [11, 12] give [10, 11, 12]. AddRange
                    // throws if Pearls is null.
                    var iconIds = new List<int>
                    {
                        config.Regular.ScatterIconId,
                    };

                    iconIds.AddRange(config.Respins.Pearls);

                    return new LandedIconComponent(iconIds, "anim", new[] {"anticipation"});
                })
                .InstancePerLifetimeScope();

            // Both lambdas register an ILandingAnimator with the array {0} and false. The first
            // covers the white-pearl sticky icon ids, the second the regular scatter icon. A
            // single ILandingAnimator resolve returns the second, while
            // IEnumerable<ILandingAnimator> returns both in this order.
            builder.Register(c =>
            {
                var config = c.Resolve<Slot189Config>();
                return new BaseLandingAnimationComponent<ConditionalLandingAnimator>(new[] {0}, false,
                    config.Respins.WhitePearlStickyIconsIds);
            }).As<ILandingAnimator>().InstancePerLifetimeScope();

            builder.Register(c =>
            {
                var config = c.Resolve<Slot189Config>();
                return new BaseLandingAnimationComponent<ConditionalLandingAnimator>(new[] {0}, false, new[] {config.Regular.ScatterIconId});
            }).As<ILandingAnimator>().InstancePerLifetimeScope();

            builder.RegisterType<CompositeLandingAnimatorComponent>()
                .InstancePerLifetimeScope();

            builder.Register(c => PostConstructionFactory.Create(() => new Slot189SlotParams(c.Resolve<Slot189Config>())))
                .As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<Slot137FooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();

            builder.RegisterType<MultiEngineSingleHolderLineRendererComponent>()
                .As<LineRendererComponent>().InstancePerLifetimeScope();

            // single engine stuff
            builder.RegisterType<Slot155IconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot189IconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            // Anything resolving BaseGameLogicComponent in this scope gets this one respin
            // multi-engine state machine instance.
            builder.RegisterType<RespinMultiEngineGameStateMachineComponent>().As<BaseGameLogicComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot137FooterEventSenderComponent>().As<FooterEventSenderComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Game119NetAPIProviderFactory>().As<IProviderFactory>()
                .InstancePerLifetimeScope();

            // animations
            builder.RegisterType<Slot189RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>()
                .WithParameter(new TypedParameter(typeof(int), 0)).InstancePerLifetimeScope();
            // Like the regular-spin animation above and the free-spins one below, this gets 0 for
            // any int constructor parameter through TypedParameter. The same 0 appears in the
            // arrays given to the landing, sticky-icon and cash components.
            builder.RegisterType<Slot189ScatterAnimationComponent>().As<ScatterAnimationComponent>()
                .WithParameter(new TypedParameter(typeof(int), 0)).InstancePerLifetimeScope();
            builder.RegisterType<Slot189BonusAnimationComponent>().As<BonusAnimationComponent>()
                .WithParameter(new TypedParameter(typeof(int), 0)).InstancePerLifetimeScope();
            // Because it is registered only As SpinGameLogicComponentListener, it can be resolved
            // only through that listener type, not as its own class.
            builder.RegisterType<RespinsAutoSpinAnimationComponent>().As<SpinGameLogicComponentListener>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot189ProgressiveComponent>()
                .InstancePerLifetimeScope();

            builder.Register(c =>
            {
                var config = c.Resolve<Slot189Config>();

                return new Slot189StickyIconComponent(config, new[] {0});
            })
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot189FreeSpinsAnimationComponent>().As<FreeSpinAnimationComponent>()
                .WithParameter(new TypedParameter(typeof(int), 0)).InstancePerLifetimeScope();

            builder.RegisterType<RespinExperienceComponent>().As<ExperienceComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot189FreeSpinsSelectorComponent>().InstancePerLifetimeScope();

            builder.Register(c =>
            {
                var config = c.Resolve<Slot189Config>();
                // Only the regular scatter icon id is passed to the multi-engine draw-order
                // component.
                return new MultiEngineIconsDrawOrderComponent(new List<int>
                {
                    config.Regular.ScatterIconId,
                });
            }).InstancePerLifetimeScope();

            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();

            builder.Register(c =>
                {
                    var config = c.Resolve<Slot189Config>();
                    // Each instance gets its own new Slot137IconsValueProvider, which is not
                    // itself registered in the container. It also gets the pearl ids from the
                    // respin config and the shared {0} array.
                    return new Slot137IconsCashComponent(new Slot137IconsValueProvider(), config.Respins.Pearls, new[]
                    {
                        0
                    });
                })
                .InstancePerLifetimeScope();

            builder.Register(c =>
                {
                    var config = c.Resolve<Slot189Config>();
                    // The jackpot ids come from the progressive section, and the whole config
                    // object is passed as well. Both are read from the same per-scope instance.
                    return new Slot189JackpotComponent(config.Progressive.JackpotProgressiveIds, config);
                })
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot137SoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot155JackpotTooltipComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot164WelcomeSoundComponent>().InstancePerLifetimeScope();
        }
    }
}
