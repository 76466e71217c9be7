/*
 * Configures the Autofac container for machine 125 on top of the multi-engine base registrations.
 * It replaces base services such as the footer, icon enumerator, icon model, reel engine and slot
 * params with game-specific ones. Landing animators are registered under two names, one for
 * regular spins and one for free spins. Each spin animation component receives only its own named
 * list, while the bonus, scatter and composite components receive both lists joined together. The
 * icon ids given to the animators reappear in the landed-icon and draw-order registrations, and
 * every service is created once per lifetime scope.
 */
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Service.RNG;
using TelmeRia.Slot.Service.SlotParams;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.Slot.Slot125.Animations;
using TelmeRia.Slot.Slot.Slot125.Config;
using TelmeRia.Slot.Slot.Slot125.FreeSpins;
using TelmeRia.Shared;
using TelmeRia.PririTix;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot125.Jackpot;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Common.Denomination;
using TelmeRia.Slot.Footer;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot125.Popups;
using Slots.Common.Utils;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot125BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Registration names that split the landing animators into two groups; resolving
        /// IList&lt;ILandingAnimator&gt; by one of these names returns every animator registered
        /// under it, in registration order.
        /// </summary>
        private const string RegularSpinsLandingAnimators = "RegularSpinsLandingAnimators";
        private const string FreeSpinsLandingAnimators = "FreeSpinsLandingAnimators";

        /// <summary>
        /// Passed to LoadCustomConfig; a subclass can override it to load another machine's config
        /// while keeping these registrations.
        /// </summary>
        protected virtual int MachineId => 125;

        protected override void Load(ContainerBuilder builder)
        {
            // The base registrations run first, so the registrations below for the same services
            // win on single resolution, because Autofac uses the last registration as the default.
            base.Load(builder);

            builder.RegisterType<Slot125DenominationPanelComponent>().InstancePerLifetimeScope();

            // One registration exposed as both Slot125Config and IJackpotConfig, so within a scope
            // both services resolve to the same config object; the delegate runs only on the first
            // resolve.
            builder
                .Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot125Config>(MachineId)).AsSelf()
                .As<IJackpotConfig>().InstancePerLifetimeScope();

            builder.RegisterType<Game125NetAPIProviderFactory>().As<ProviderFactory>().InstancePerLifetimeScope();

            builder.RegisterType<FooterWithTotalWinComponent>()
                .As<FooterComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot125IconEnumeratorComponent>()
                .As<IconEnumeratorComponent>().InstancePerLifetimeScope();

            builder.RegisterType<IconModelComponentWithoutRecreation>().As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();

            // The bool constructor argument is fixed to true; any other constructor arguments are
            // still resolved from the container.
            builder.RegisterType<MultiEngineReelEngineComponent>().As<ReelEngineComponentBase>()
                .WithParameter(TypedParameter.From(true))
                .InstancePerLifetimeScope();

            builder.RegisterType<DenominationHelper>().As<IDenominationHelper>().InstancePerLifetimeScope();
            // Slot125SlotParams receives the denomination panel from the current scope, which is
            // the same instance registered above.
            builder.Register(_ => PostConstructionFactory.Create(() => new Slot125SlotParams(_.Resolve<Slot125DenominationPanelComponent>()))).As<IGraphicsSlotParams>().InstancePerLifetimeScope();

            builder.RegisterType<Slot125StartSlotPopupsComponent>().InstancePerLifetimeScope();

            // Regular-spin conditional animator for icon 1, with false as its second argument;
            // because it is also registered As<ILandingAnimator>, it joins the unnamed collection
            // as well as the named one.
            builder
                .Register(c => new BaseLandingAnimationComponent<ConditionalLandingAnimator>(0.GetArray(), !true, new[]
                {
                    1
                })).Named<ILandingAnimator>(RegularSpinsLandingAnimators)
                .As<ILandingAnimator>().InstancePerLifetimeScope();

            builder
                .Register(c => new Slot125WildLandingAnimationComponent(0, true, new[]
                {
                    2
                })).Named<ILandingAnimator>(RegularSpinsLandingAnimators)
                .As<ILandingAnimator>().InstancePerLifetimeScope();

            // Receives only the regular-spin list: the conditional animator followed by the wild
            // animator, in registration order.
            builder
                .Register(c => new Slot125RegularSpinAnimationComponent(c.ResolveNamed<IList<ILandingAnimator>>(RegularSpinsLandingAnimators))).As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            // Free-spin counterparts of the two regular-spin animators, using 1 instead of 0 as
            // the first argument and icons 34 and 18 instead of 1 and 2.
            builder
                .Register(c => new BaseLandingAnimationComponent<ConditionalLandingAnimator>(1.GetArray(), !true, new []
                {
                    34
                })).Named<ILandingAnimator>(FreeSpinsLandingAnimators)
                .As<ILandingAnimator>().InstancePerLifetimeScope();

            builder
                .Register(c => new Slot125WildLandingAnimationComponent(1, true, new []
                {
                    18
                })).Named<ILandingAnimator>(FreeSpinsLandingAnimators)
                .As<ILandingAnimator>().InstancePerLifetimeScope();

            builder
                .Register(c => new Slot125FreeSpinsAnimationComponent(c.ResolveNamed<IList<ILandingAnimator>>(FreeSpinsLandingAnimators))).As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            // The bonus, scatter and composite components each get a new list from
            // GetAllAnimators, but the animators inside it are the scope's shared instances.
            builder
                .Register(c => new Slot125BonusAnimationComponent(GetAllAnimators(c))).As<BonusAnimationComponent>()
                .InstancePerLifetimeScope();

            builder
                .Register(c => new Slot125ScatterAnimationComponent(GetAllAnimators(c))).As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();

            builder
                .Register(c => new CompositeLandingAnimatorComponent(GetAllAnimators(c))).InstancePerLifetimeScope()
                ;

            // These four icon ids are exactly the ones given to the four landing animators above,
            // so adding an animated icon means changing both places.
            builder
                .Register(c => new LandedIconComponent(new List<int>
                {
                    1,
                    34,
                    2,
                    18
                }, "anim", "anticipation")).InstancePerLifetimeScope();

            builder.RegisterType<Slot125FreeSpinsComponent>().InstancePerLifetimeScope();

            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();

            // Icons 1 and 34 are the ones handled by the conditional animators in regular spins
            // and free spins.
            builder.RegisterType<MultiEngineIconsDrawOrderComponent>()
                .WithParameter(TypedParameter.From(new List<int>
                {
                    1,
                    34
                })).InstancePerLifetimeScope();

            // The progressive jackpot ids reach the constructor through a parameter matched by
            // their type.
            builder.RegisterType<Slot125JackpotComponent>().WithParameter(
                TypedParameter.From(Slot125Constants.JackpotProgressiveIds)
            ).InstancePerLifetimeScope();

            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();

            builder
                .Register(c => new AlternativeAutoSpinsSoundComponent("free_spins_fs", "reels_spin")).InstancePerLifetimeScope();

            builder.RegisterType<Slot125JackpotTooltipComponent>().As<InfoTooltipComponent>().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Builds a new list with the free-spin animators first and the regular-spin animators
        /// after them, four entries in all: free-spin conditional, free-spin wild, regular
        /// conditional, regular wild.
        /// </summary>
        private IList<ILandingAnimator> GetAllAnimators(IComponentContext c)
        {
            return c.ResolveNamed<IList<ILandingAnimator>>(FreeSpinsLandingAnimators)
                .Concat(c.ResolveNamed<IList<ILandingAnimator>>(RegularSpinsLandingAnimators)).ToList();
        }
    }
}
