/*
 * Sets up the container for the Slot14 machine on top of the dynamic game state machine base. It
 * adds the paytable, end-of-free-spins popup configuration and extra win popup modules, then binds
 * Slot14 and expandable-wild variants to shared base types. The graphics params and the wild
 * activator are both built by hand with the same two wild icon descriptors, Wild and Sticky. Most
 * registrations are per lifetime scope. Those with no lifetime setting fall back to Autofac's
 * per-dependency default and give a fresh instance on each resolution.
 */
using Autofac;
using ContentSystem.Scenes;
using TelmeRia.Shared;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Slot.Actions.ExpandableWilds;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot1;
using TelmeRia.Slot.Slot.Slot4;
using TelmeRia.Slot.Slot.Slot14;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Core.Icons;
using ReelsEngine;
using System.Collections.Generic;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot14BuilderModule : DynamicGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // Nested modules load into the same builder, so their registrations join this
            // container alongside the ones below.
            builder.RegisterModule<PaytableModule>();
            builder.RegisterModule<DefaultEndFreeSpinPopupConfigurationModule>();

            builder.RegisterModule<ExtraWinPopupModule>();
            // The params are fixed in code: scene version V3, a FullReelWildEnumerator constructed
            // with 3, footer hidden in the mini game, and Wild and Sticky listed as wild icons,
            // each with the value 1.
            builder.Register(c => new DefaultGraphicsSlotParams()
            {
                SceneVersion = SceneVersion.V3,
                WildEnumerator = new FullReelWildEnumerator(3),
                ShowFooterInMiniGame = false,
                WildIcons = new List<IconDescr>
                {
                    new IconDescr((int)Icons.Wild, 1),
                    new IconDescr((int)Icons.Sticky, 1)
                }
            }).As<IGraphicsSlotParams>().InstancePerLifetimeScope();

            builder.RegisterType<CleopatraFooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot14StartBonusComponent>().As<StartBonusComponent>().InstancePerLifetimeScope();
            // Receives the same Wild and Sticky descriptors as WildIcons above, plus the constant
            // 5. No lifetime is set, so each resolution constructs a new activator.
            builder.Register(c => new CommonWildActivatorComponent(
                5,
                new List<IconDescr>() { new IconDescr((int)Icons.Wild, 1), new IconDescr((int)Icons.Sticky, 1) }));
            builder.RegisterType<AnticipatorsActivatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ExpandableWildOperations>().As<IExpandableWildOperations>().InstancePerLifetimeScope();
            builder.RegisterType<ExpandableRegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ExpandableFreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ExpandableBonusAnimationComponent>().As<BonusAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot14ScatterAnimationComponent>().As<ScatterAnimationComponent>().InstancePerLifetimeScope();

            // Also has no lifetime setting, so each request yields a new sound component built
            // with the three fixed sound names.
            builder.Register(c => new AlternativeCustomFreeSpinsBgSoundComponent("sound", "stop_sound", "reels_free_spin_1"));

            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot1ScatterGameStateMachineResumeComponent>().InstancePerLifetimeScope();

            builder.RegisterType<FreeSpinsEndPopupComponent>().InstancePerLifetimeScope();
            builder.RegisterType<OutOfCoinsComponent>().InstancePerLifetimeScope();
            // ExternallyOwned keeps the container from disposing the controllers it creates. With
            // the default per-dependency lifetime, each resolution gives a new controller, and
            // cleaning it up falls to the code that requested it.
            builder.RegisterType<FreeSpinsEndPopupController>().ExternallyOwned();
            // One StaticLinesBetManager per scope answers requests for both GameFeatureManager and
            // StaticLinesBetManager itself.
            builder.RegisterType<StaticLinesBetManager>().As<GameFeatureManager>().AsSelf().InstancePerLifetimeScope();
        }
    }
}
