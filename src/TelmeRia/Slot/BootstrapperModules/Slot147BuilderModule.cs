/*
 * Registers the components for machine 147 in an Autofac container, on top of the multi-engine
 * base registrations. A Slot147Config is loaded once per lifetime scope through ISlotConfigManager
 * using MachineId. The jackpot and good-fortune components read their settings from that shared
 * instance. Four parametric landing animators are registered under ILandingAnimator.
 * Machine-specific footer, popup, icon-model, reel-engine and animation components are registered
 * as the base service types they stand in for.
 */
using System.Collections.Generic;
using Autofac;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Shared;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot147;
using TelmeRia.Slot.Slot.Slot147.Animations;
using TelmeRia.Slot.Slot.Slot147.Jackpot;
using TelmeRia.Slot.Slot.Slot147.LandingAnimators;
using MultiEngineReelEngineComponent = TelmeRia.Shared.Slot.MultiEngine.MultiEngineReelEngineComponent;
using TelmeRia.PririTix;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Footer;
using RegularSpinAnimationComponent = TelmeRia.Slot.Actions.Lines.Animations.RegularSpinAnimationComponent;
using Slots.Common.Utils;
using TypeExtensions = Slots.Common.Utils.TypeExtensions;


namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot147BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Virtual so a derived module can load a different machine's custom config while reusing
        /// every registration here. Only the config lookup below reads this value.
        /// </summary>
        protected virtual int MachineId => 147;

        /// <param name="builder">Container builder that contains registrations.</param>
        protected override void Load(ContainerBuilder builder)
        {
            // Called before the machine-specific registrations so that, under Autofac's
            // last-registration-wins rule, the registrations below replace any base defaults for
            // the same services.
            base.Load(builder);

            builder.RegisterType<Slot147FooterEventSenderCopmonent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot147PopupEventSenderComponent>().As<PopupEventSenderComponent>().InstancePerLifetimeScope();

            builder.Register(c => PostConstructionFactory.Create<Slot147SlotParams>(() => new Slot147SlotParams())).As<IGraphicsSlotParams>().InstancePerLifetimeScope();

            // Resolved once per lifetime scope, so the jackpot and good-fortune registrations
            // below share one loaded config instead of loading it again.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot147Config>(MachineId)).InstancePerLifetimeScope();
            builder.RegisterType<FooterWithTotalWinComponent>().As<Footer.FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<IconModelComponentWithoutRecreation>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.Register(c => new MultiEngineReelEngineComponent(true)).As<ReelEngineComponentBase>().InstancePerLifetimeScope();
            // Receives the progressive jackpot ids from Slot147Helper together with the shared
            // config instance.
            builder.Register(c => new Slot147JackpotComponent(Slot147Helper.JackpotProgressiveIds, c.Resolve<Slot147Config>())).InstancePerLifetimeScope();
            builder.Register(c => new StartSlotPopupComponent("start")).InstancePerLifetimeScope();

            // These animation components are registered by type, so Autofac builds each one by
            // choosing a constructor whose parameters it can resolve from this container.
            builder.RegisterType<Slot147RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot147BonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot147ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot147FreeSpinsAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            // Both calls to Resolve<Slot147Config> return the same scoped instance, so the
            // probability and the minimal win multiplier come from one config load.
            builder.Register(c => new Slot147GoodFortuneComponent(c.Resolve<Slot147Config>().GoodFortuneProbability, c.Resolve<Slot147Config>().GoodFortuneMinimalWinMultiplier)).InstancePerLifetimeScope();
            // Passes a list of icon indices with the "anim" name and three further animation
            // names. The list contains every icon index that the landing animators below are keyed
            // on (19, 23, 13, 14 and 15), plus 0 and 1.
            builder.Register(c => new Slot147LandedIconComponent(new List<int>
                {
                    0,
                    1,
                    19,
                    23,
                    13,
                    14,
                    15,
                }, "anim", new[] { "anticipation", "scatter_wild", "anim_jackpot_win" })).InstancePerLifetimeScope();
            // Each registration under ILandingAnimator adds one entry to the collection Autofac
            // supplies for that service. The four registrations here therefore yield four separate
            // animators in registration order, even where their arguments are identical.
            builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(TypeExtensions.GetArray(0), false, 3, new[] { 0, 1, 1, 1, 0 }, new[] { 19 })).As<ILandingAnimator>().InstancePerLifetimeScope();
            builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(TypeExtensions.GetArray(0), false, 3, new[] { 0, 1, 1, 1, 0 }, new[] { 19 })).As<ILandingAnimator>().InstancePerLifetimeScope();
            builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(TypeExtensions.GetArray(0), true, 1, null, new[] { 23 })).As<ILandingAnimator>().InstancePerLifetimeScope();
            builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(TypeExtensions.GetArray(0), false, 2, new[] { 1, 0, 0, 0, 1 }, new[] { 13, 14, 15 })).As<ILandingAnimator>().InstancePerLifetimeScope();
            builder.RegisterType<CompositeLandingAnimatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<InfoTooltipComponent>().InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<AdditionalFreeSpinsBgComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot147ExpandedWildComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot147MysterySymbolComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot147FloatingTextComponent>().AsSelf().InstancePerLifetimeScope();
            // Hands these icon indices to the multi-engine draw-order component; all three also
            // appear in the landed-icon list above.
            builder.Register(c => new MultiEngineIconsDrawOrderComponent(new List<int>
                {
                    1,
                    19,
                    23,
                })).InstancePerLifetimeScope();
            // Registers the sound component with two sound names, one instance per lifetime scope.
            builder.Register(c => new Slot147SoundComponent("free_spins_fs", "reels_spin")).InstancePerLifetimeScope();
        }
    }
}
