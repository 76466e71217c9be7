/*
 * Registers machine 142's components on top of the multi-engine base module, loading machine 125's
 * config type under id 142 and passing it to the jackpot component. It adds a random-wild replace
 * rule, extra-win and start popup components, and machine-specific spin animations. It also
 * registers two landing animators whose icon ids together make up the landed-icon set. Each
 * registration is per lifetime scope and follows base.Load, so it overrides any base service of
 * the same type.
 */
using System.Collections.Generic;
using Autofac;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot125.Config;
using TelmeRia.Slot.Slot.Slot142;
using TelmeRia.Slot.Slot.Slot142.Animations;
using TelmeRia.Slot.Slot.Slot142.LandingAnimators;
using TelmeRia.Slot.Slot.Slot142.RandomWild;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot142;
using Slots.Common.Utils;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot142BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// This id is handed to LoadCustomConfig, yet the config class loaded with it is
        /// Slot125Config rather than a machine 142 type.
        /// </summary>
        private const int GameSubTypeId = 142;

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // Registered only under Slot125Config itself, which is the type
            // Slot142JackpotComponent below resolves.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot125Config>(GameSubTypeId))
                .InstancePerLifetimeScope();

            builder.Register(c => PostConstructionFactory.Create(() =>
                new Slot142SlotParams())).As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<IconModelComponentWithoutRecreation>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();

            builder.Register(c => new MultiEngineReelEngineComponent(true)).As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot142IconReplaceRule>().As<IIconReplaceRule>().InstancePerLifetimeScope();
            builder.RegisterType<Slot142RandomWildComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CustomExtraWinComponent>().InstancePerLifetimeScope();
            builder.Register(c => new StartSlotPopupComponent("start")).InstancePerLifetimeScope();

            #region Animation

            builder.RegisterType<Slot142RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot142BonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot142ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot142FreeSpinsAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();

            #endregion

            // The ids 0, 13, 1 and 14 are the union of the two landing animators below, which take
            // 1, 14 and 0, 13.
            builder.Register(c => new LandedIconComponent(
                new List<int> { 0, 13, 1, 14 },
                "anim",
                new[] { "anticipation" })).InstancePerLifetimeScope();

            // There are two ILandingAnimator registrations. Autofac keeps both for an IEnumerable
            // resolve, and a single resolve returns the later one, the bonus animator.
            builder.Register(c => new BaseLandingAnimationComponent<Slot142ScatterLandingAnimator>(
                    0.GetArray(),
                    false,
                    1, 14))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            builder.Register(c => new BaseLandingAnimationComponent<Slot142BonusLandingAnimator>(
                    0.GetArray(),
                    false,
                    0, 13))
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();

            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();

            // Ids 1 and 14 match the scatter landing animator's ids, while 26 appears only here.
            builder.Register(c => new MultiEngineIconsDrawOrderComponent(new List<int>() { 1, 14, 26 }))
                .InstancePerLifetimeScope();

            // Constructed by hand to pair the fixed progressive jackpot ids with the config
            // registered above.
            builder.Register(c => new Slot142JackpotComponent(
                Slot142Helper.JackpotProgressiveIds,
                c.Resolve<Slot125Config>())).InstancePerLifetimeScope();

            builder.Register(c => new AlternativeAutoSpinsSoundComponent("free_spins_fs", "reels_spin"))
                .InstancePerLifetimeScope();

            builder.RegisterType<InfoTooltipComponent>().InstancePerLifetimeScope();
            builder.RegisterType<AdditionalFreeSpinsBgComponent>().InstancePerLifetimeScope();
        }
    }
}
