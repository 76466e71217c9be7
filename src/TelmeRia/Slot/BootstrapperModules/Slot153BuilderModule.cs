/*
 * Registers the components of one slot game with an Autofac container, on top of what the base
 * multi-engine module registers. The game's custom config is loaded by machine id, and most
 * components are built from values read off it. Lambda registrations run only when resolved, so
 * one may depend on a service registered further down. Landing animators form two named groups:
 * the free-spin animation component takes one group, and the bonus, scatter, regular-spin and
 * composite components each take a combined list. Every registration is InstancePerLifetimeScope,
 * so components in one scope share the same config and animator objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autofac;

using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Slot.Config;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot153;
using TelmeRia.Slot.SoundsComponents;
using TelmeRia.Slot.Slot.Slot119;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot147.Jackpot;
using TelmeRia.Slot.Slot.Slot153;
using TelmeRia.Slot.Slot.Slot153.Animations;
using TelmeRia.Slot.Slot.Slot153.FreeSpins;
using TelmeRia.Slot.Slot.Slot153.LandingAnimators;

using TelmeRia.Slot.MultiEngine;
using TelmeRia.PririTix;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using Slots.Common.Utils;
using TypeExtensions = Slots.Common.Utils.TypeExtensions;
using TelmeRia.Shared.Slot.Components;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Landing animators are split into two named groups, regular spins and free spins, so each
    /// animation component gets only the set it needs.
    /// </summary>
    public class Slot153BuilderModule : MultiEngineComponentsBuilderModule
    {
        /// <summary>
        /// Used both as the key when registering and when resolving, so the two sides always match;
        /// changing one string alone would split the group.
        /// </summary>
        private const string RegularSpinsLandingAnimators = "RegularSpinsLandingAnimators";
        private const string FreeSpinsLandingAnimators = "FreeSpinsLandingAnimators";
        /// <summary>
        /// Expression-bodied, so each read returns 153; it is only used as the key passed to
        /// LoadCustomConfig.
        /// </summary>
        private int MachineId => 153;
        
        protected override void Load(ContainerBuilder builder)
        {
            // Runs first, so anything registered below comes after the base registrations; for a
            // service registered in both places, Autofac's last-registration-wins rule makes the
            // one here the default single instance.
            base.Load(builder);
            
            // One config instance serves both its concrete type and ICustomGameConfig, so both
            // resolve to the same object within the scope.
            builder.Register(c => c.Resolve<ISlotConfigManager>().LoadCustomConfig<Slot153Config>(MachineId))
                .AsSelf()
                .As<ICustomGameConfig>()
                .InstancePerLifetimeScope();
            
            // The slot params are built from the config and go through PostConstructionFactory
            // rather than plain construction.
            builder.Register(c => 
                    PostConstructionFactory.Create(() => new Slot153SlotParams(c.Resolve<Slot153Config>())))
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();
            
            // With only As<...>(), this type resolves as DefaultIconModelComponent and not under
            // its own type.
            builder.RegisterType<IconModelComponentWithoutRecreation>()
                .As<DefaultIconModelComponent>()
                .InstancePerLifetimeScope();
            
            // The three Resolve calls return the same scoped config object, so all three values
            // come from one loaded config.
            builder.Register(c => new Slot119IconEnumeratorComponent(
                        c.Resolve<Slot153Config>().RegularSpinFakeIcons,
                        c.Resolve<Slot153Config>().FreeSpinsFakeIcons,
                        c.Resolve<Slot153Config>().FreeSpinsWildIconId))
                .As<IconEnumeratorComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot119ReelEngineComponent>()
                .As<ReelEngineComponentBase>()
                .InstancePerLifetimeScope();
            
            // Registered with no As<...>(), so it is exposed only under its own concrete type.
            builder.RegisterType<SpinSoundModelsComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot153StartBonusComponent>()
                .As<StartBonusComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<TotalWinAnimationComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<PortraitFooterBottomAlignedComponent>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>()
                .As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();
            
            // Anticipation is shown for the scatter, the free spins progressive icon and every
            // bonus cash icon.
            builder.Register(c =>
                    {
                        // Resolved at build time of this component, so it is the same per-scope
                        // config the other registrations read.
                        var config = c.Resolve<Slot153Config>();
                        // Order is scatter, progressive, then the cash icons; a List keeps
                        // duplicates, so a cash icon equal to the scatter id would appear twice.
                        var landedIcons = new List<int>
                        {
                            config.ScatterIconId,
                            config.FreeSpinsProgressiveIconId,
                        };
                        // An empty BonusGameCashIcons leaves just the two fixed icons in the list.
                        landedIcons.AddRange(config.BonusGameCashIcons);
                        return new LandedIconComponent(
                            landedIcons,
                            "anim",
                            new[] { "anticipation" });
                    })
                .InstancePerLifetimeScope();

            // Both regular-spin animators are registered under the same name and also as plain
            // ILandingAnimator, so resolving the named list returns both, in registration order.
            builder.Register(c => new ParametricLandingAnimationComponent<ParametricLandingAnimator>(
                    TypeExtensions.GetArray(0),
                    false,
                    3,
                    new [] { 0, 1, 1, 1, 0 },
                    c.Resolve<Slot153Config>().ScatterIconId))
                .Named<ILandingAnimator>(RegularSpinsLandingAnimators)
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            
            // The first argument is the default value of the constructor parameter's type.
            builder.Register(c => new Slot153LandingAnimationComponent(
                    default,
                    false,
                    c.Resolve<Slot153Config>()))
                .Named<ILandingAnimator>(RegularSpinsLandingAnimators)
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            
            // Enumerable.Range(1, 8) gives the values 1 through 8.
            builder.Register(c => new BaseLandingAnimationComponent<Slot153FreeSpinsLandingAnimator>(
                    Enumerable.Range(1, 8).ToList(),
                    true,
                    c.Resolve<Slot153Config>().FreeSpinsProgressiveIconId))
                .Named<ILandingAnimator>(FreeSpinsLandingAnimators)
                .As<ILandingAnimator>()
                .InstancePerLifetimeScope();
            
            // Only the free-spin animators go to this component; the other animation components
            // receive both groups.
            builder.Register(c => new Slot153FreeSpinsAnimationComponent(
                    c.Resolve<Slot153Config>(),
                    c.ResolveNamed<IList<ILandingAnimator>>(FreeSpinsLandingAnimators)))
                .As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            
            // GetAllAnimators builds a fresh list for this component, but the animators inside are
            // the same scoped instances the other components receive.
            builder.Register(c => new Slot153BonusAnimationComponent(c.Resolve<Slot153Config>(), GetAllAnimators(c)))
                .As<BonusAnimationComponent>()
                .InstancePerLifetimeScope();

            // Gets its own list object, so reordering or changing it does not affect the lists
            // held by the bonus, regular-spin or composite components.
            builder.Register(c => new Slot153ScatterAnimationComponent(c.Resolve<Slot153Config>(), GetAllAnimators(c)))
                .As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();

            // With the registrations in this module, the combined list holds three animators: the
            // free-spin one, then the parametric one, then Slot153LandingAnimationComponent.
            builder.Register(c => new Slot153RegularSpinAnimationComponent(c.Resolve<Slot153Config>(), GetAllAnimators(c)))
                .As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();

            // Exposed only under its own type, since no As<...>() is given.
            builder.Register(c => new CompositeLandingAnimatorComponent(GetAllAnimators(c)))
                .InstancePerLifetimeScope();

            builder.RegisterType<Slot153PopupEventSenderComponent>()
                .As<PopupEventSenderComponent>()
                .InstancePerLifetimeScope();

            builder.RegisterType<Game119NetAPIProviderFactory>()
                .As<IProviderFactory>()
                .InstancePerLifetimeScope();
            
            // The progressive ids come from a static member of Slot153Helper, not from the config.
            builder.Register(c => new Slot147JackpotComponent(
                    Slot153Helper.JackpotProgressiveIds,
                    c.Resolve<Slot153Config>()))
                .InstancePerLifetimeScope();
            
            // All five arguments are read from the one scoped config; changing those config values
            // changes this component's pass order, icon ids, fly delay and step size together.
            builder.Register(c => new Slot153ProgressiveComponent(
                    c.Resolve<Slot153Config>().FreeSpinsSlotsPassOrder,
                    c.Resolve<Slot153Config>().FreeSpinsProgressiveIconId,
                    c.Resolve<Slot153Config>().FreeSpinsProgressiveIconFakeId,
                    c.Resolve<Slot153Config>().ProgressiveIconFlyDelay,
                    c.Resolve<Slot153Config>().ProgressStepSize))
                .InstancePerLifetimeScope();

            // Draw order lists the scatter icon first, followed by icon 2.
            builder.Register(c => 
                    new MultiEngineIconsDrawOrderComponent(new List<int>{c.Resolve<Slot153Config>().ScatterIconId, 2}))
                .InstancePerLifetimeScope();

            builder.RegisterType<InfoTooltipComponent>()
                .InstancePerLifetimeScope();
            
            // ICashIconsController is registered below; this works because the lambda runs only at
            // resolution, after the whole module has loaded. The range again yields 1 through 8,
            // here as an array.
            builder.Register(c => new Slot137IconsCashComponent(
                    c.Resolve<ICashIconsController>(),
                    c.Resolve<Slot153Config>().BonusGameCashIcons,
                    Enumerable.Range(1, 8).ToArray()))
                .InstancePerLifetimeScope();

            builder.RegisterType<WelcomeSoundComponent>()
                .InstancePerLifetimeScope();
            
            // Exposed only as ICashIconsController, and as a single scoped instance it is the same
            // object handed to the cash component above.
            builder.RegisterType<Slot137IconsValueProvider>()
                .As<ICashIconsController>()
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// Builds a new list each call, free-spin animators first and then regular ones; callers
        /// depend on both named groups already being registered.
        /// </summary>
        private IList<ILandingAnimator> GetAllAnimators(IComponentContext c)
        {
            // Concat keeps each group's order and ToList copies the result, so the free-spin
            // animators always precede the regular ones in the returned list.
            return c.ResolveNamed<IList<ILandingAnimator>>(FreeSpinsLandingAnimators)
                .Concat(c.ResolveNamed<IList<ILandingAnimator>>(RegularSpinsLandingAnimators))
                .ToList();
        }
    }
}
