/*
 * Configures the Autofac container for machine 1 on top of DynamicGameStateMachineBuilderModule.
 * After the base registrations it adds the paytable, end-of-free-spins popup configuration and
 * extra-win popup modules. It then fixes the graphics params and maps the footer, centering and
 * bet-manager services to concrete types. Everything is shared per lifetime scope except the
 * free-spins end popup controller.
 */
using Autofac;
using ContentSystem.Scenes;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Slot.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Components;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Controllers;
using TelmeRia.Shared.Slot.SlotCommon.Slot199;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.Slot.Slot1;
using TelmeRia.Slot.Slot.Slot137.Footer;
using TelmeRia.Slot.Slot.Slot155;
using TelmeRia.Slot.Slot.Slot199;
using TelmeRia.Slot.Slot.Slot199.AnimationProviders;
using TelmeRia.Slot.Slot.Slot199.Components;
using TelmeRia.Slot.Slot.Slot199.Controllers;
using TelmeRia.Slot.Slot.Slot4;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using TelmeRia.Slot.SlotMarket;
using Slots.Common;
using Slots.Common.Events.Configuration.Data.OutOfCredits;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot1BuilderModule : DynamicGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Base registrations run first, so any service registered again below becomes
            // Autofac's default.
            base.Load(builder);
            // Each RegisterModule call runs that module's Load against this builder, adding its
            // registrations at this point in the order.
            builder.RegisterModule(new PaytableModule());
            builder.RegisterModule(new DefaultEndFreeSpinPopupConfigurationModule());
            builder.RegisterModule(new ExtraWinPopupModule());
            // A new params object is created once per scope with scene version V3 and the footer
            // hidden during mini-games; no other property is set here.
            builder.Register(c => new DefaultGraphicsSlotParams
                    {
                        SceneVersion = SceneVersion.V3,
                        ShowFooterInMiniGame = false
                    })
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();
            builder.RegisterType<CleopatraFooterComponent>()
                .As<FooterComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>()
                .As<SlotCenteringComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<FreeSpinsEndPopupComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<OutOfCoinsComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot1ScatterGameStateMachineResumeComponent>()
                .InstancePerLifetimeScope();
            // No lifetime is given, so Autofac's default applies and every resolve creates a new
            // controller. ExternallyOwned means the container never disposes it, leaving that to
            // whoever resolves it.
            builder.RegisterType<FreeSpinsEndPopupController>()
                .ExternallyOwned();
            // One scoped instance serves requests for both StaticLinesBetManager and
            // GameFeatureManager.
            builder.RegisterType<StaticLinesBetManager>()
                .AsSelf()
                .As<GameFeatureManager>()
                .InstancePerLifetimeScope();
        }
    }
}
