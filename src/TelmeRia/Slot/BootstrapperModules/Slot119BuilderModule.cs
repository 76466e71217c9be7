/*
 * Configures the container for sub-game 119 on top of MultiEngineComponentsBuilderModule, calling
 * the base first so these registrations win. Landing animation is split across three named
 * ILandingAnimator registrations: two for regular spins and one for free spins. The scatter,
 * regular-spin, free-spin and composite components each resolve their animators by name. Because
 * every registration is per lifetime scope, those components share the same animator instances
 * within a scope instead of each getting its own copy.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot119;
using TelmeRia.Slot.Slot.Slot119.Animations;
using TelmeRia.Slot.Slot.Slot119.FreeSpins;
using TelmeRia.Slot.Slot.Slot119.Jackpot;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SoundsComponents;
using Slots.Common.Utils;
using TypeExtensions = Slots.Common.Utils.TypeExtensions;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot119BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Names that tie each landing-animator registration to the components that resolve it; a
        /// mismatch here would make resolution fail at runtime.
        /// </summary>
        const string RegularSpinsLandingAnimatorsKey1 = "RegularSpinsLandingAnimatorsKey1";
        const string RegularSpinsLandingAnimatorsKey2 = "RegularSpinsLandingAnimatorsKey2";
        const string FreeSpinsLandingAnimators = "FreeSpinsLandingAnimators";

        protected override void Load(Autofac.ContainerBuilder builder)
        {
            base.Load(builder);
            // Graphics parameters are created through PostConstructionFactory rather than by
            // direct constructor injection.
            builder.Register(c => PostConstructionFactory.Create<Slot119SlotParams>()).As<IGraphicsSlotParams>().InstancePerLifetimeScope();

            // Takes the regular-spin and free-spin fake icon sets from Slot119Helper plus a fixed
            // count argument.
            builder.Register(c => new Slot119IconEnumeratorComponent(Slot119Helper.RegularSpinFakeIcons, Slot119Helper.FreeSpinsFakeIcons, 16))
                .As<IconEnumeratorComponent>()
                .InstancePerLifetimeScope();

            // This icon list is the union of the icons the three landing animators below watch: 1
            // and 28, 29 for regular spins, and 14 for free spins.
            builder.Register(c =>
                new LandedIconComponent(new List<int>() { 1, 14, 28, 29 },
                    "anim", "anticipation", "minor", "major", "grand"))
                .InstancePerLifetimeScope();

            builder.RegisterType<IconModelComponentWithoutRecreation>().As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot119ReelEngineComponent>().As<ReelEngineComponentBase>()
              .InstancePerLifetimeScope();

            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot119RandomSlotSoundsComponent>().As<RandomSlotSoundsComponent>()
               .InstancePerLifetimeScope();

            // Replaces the reel network API provider factory with the game-119 one for this scope.
            builder.RegisterType<Game119NetAPIProviderFactory>().As<TelmeRia.Core.ReelNetAPI.IProviderFactory>()
                .InstancePerLifetimeScope();

            // The lambda runs at resolve time, after the container is built, so the named
            // animators can be registered further down in this method.
            builder.Register(c => new Slot119ScatterAnimationComponent(
               new List<ILandingAnimator>()
                 {
                    c.ResolveNamed<ILandingAnimator>(RegularSpinsLandingAnimatorsKey1),
                    c.ResolveNamed<ILandingAnimator>(RegularSpinsLandingAnimatorsKey2)
                 }))
                .As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();

            builder.Register(c => new Slot119RegularSpinAnimationComponent(
                 new List<ILandingAnimator>()
                 {
                    c.ResolveNamed<ILandingAnimator>(RegularSpinsLandingAnimatorsKey1),
                    c.ResolveNamed<ILandingAnimator>(RegularSpinsLandingAnimatorsKey2)
                 }))
                .As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            // Gets only the free-spins animator; the regular-spin ones are not involved during
            // free spins.
            builder.Register(c => new Slot119FreeSpinsAnimationComponent(
                new List<ILandingAnimator>()
                 {
                    c.ResolveNamed<ILandingAnimator>(FreeSpinsLandingAnimators),
                 }))
                .As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            // Aggregates all three named animators, the same per-scope instances handed to the
            // scatter and spin components.
            builder.Register(c => new CompositeLandingAnimatorComponent(new List<ILandingAnimator>()
                 {
                    c.ResolveNamed<ILandingAnimator>(RegularSpinsLandingAnimatorsKey1),
                    c.ResolveNamed<ILandingAnimator>(RegularSpinsLandingAnimatorsKey2),
                    c.ResolveNamed<ILandingAnimator>(FreeSpinsLandingAnimators),
                }))
            .InstancePerLifetimeScope();

            // Draw order is given for icons 1 and 2.
            builder.Register(c =>
                    new MultiEngineIconsDrawOrderComponent(new List<int>() { 1, 2 }))
                .InstancePerLifetimeScope();

            builder.Register(c => new Slot119ProgressiveComponent(Slot119Helper.FreeSpinsSlotsPassOrder, 14,
                    33, 300))
                .InstancePerLifetimeScope();

            // Each animator is also registered as plain ILandingAnimator; with last-wins,
            // resolving plain ILandingAnimator yields the free-spins one, while
            // IEnumerable<ILandingAnimator> yields all three.
            builder.Register(c =>
                new BaseLandingAnimationComponent<ConditionalLandingAnimator>(TypeExtensions.GetArray(0), false,
                    1))
                .As<ILandingAnimator>()
                .Named<ILandingAnimator>(RegularSpinsLandingAnimatorsKey1)
                .InstancePerLifetimeScope();

            // Uses the jackpot-specific animator type for icons 28 and 29.
            builder.Register(c =>
                    new BaseLandingAnimationComponent<Slot119JackpotLandingAnimator>(TypeExtensions.GetArray(0), false,
                        28, 29))
                .As<ILandingAnimator>()
                .Named<ILandingAnimator>(RegularSpinsLandingAnimatorsKey2)
                .InstancePerLifetimeScope();

            // Enumerable.Range(1, 4) yields holder indexes 1, 2, 3, 4, unlike the single index 0
            // used by the regular-spin animators.
            builder.Register(c => new BaseLandingAnimationComponent<Slot119FreeSpinsLandingAnimator>(Enumerable.Range(1, 4).ToList(), true,
                    14))
                .As<ILandingAnimator>()
                .Named<ILandingAnimator>(FreeSpinsLandingAnimators)
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot119JackpotComponent>()
              .InstancePerLifetimeScope();

            builder.RegisterType<InfoTooltipComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<SpinSoundModelsComponent>()
                .InstancePerLifetimeScope();

            // Registered only as its concrete type, so this game uses the base total-win
            // animation.
            builder.RegisterType<TotalWinAnimationComponent>()
              .InstancePerLifetimeScope();
        }
    }
}
