/*
 * Configures the container for machine 29 on top of the common game-state-machine registrations.
 * It adds an out-of-coins component, the extra-win, free-spins start and end popup, and paytable
 * modules, and graphics params pinned to the Slot31Scene31 scene. It also registers icon and sound
 * components, a super-stack action-plan builder, a footer and the centering layout, each shared
 * per lifetime scope.
 */
using Autofac;
using ContentSystem.Scenes;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.OutOfcoins;
using TelmeRia.Shared.Popups.MegaWin;
using TelmeRia.Shared.Popups.Paytable;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Popups.Configuration;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Popups.Configuration;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot29;
using TelmeRia.Slot.Slot.Slot4;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SoundsComponents;
using Monosyne;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot29BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Called first, so the registrations below, coming later, become the defaults for any
            // service that base.Load also registered.
            base.Load(builder);

            builder.RegisterType<OutOfCoinsComponent>().InstancePerLifetimeScope();

            builder.RegisterModule<ExtraWinPopupModule>();
            builder.RegisterModule<FreeSpinsStartPopupModule>();
            builder.RegisterModule<FreeSpinsEndPopupModule>();
            builder.RegisterModule<DefaultStartFreeSpinConfigurationModule>();
            builder.RegisterModule<DefaultEndFreeSpinPopupConfigurationModule>();

            builder.RegisterModule<PaytableModule>();

            // Only SceneVersion is set here; every other graphics param keeps the value
            // DefaultGraphicsSlotParams gives it.
            builder.Register(c =>
                    new DefaultGraphicsSlotParams()
                    {
                        SceneVersion = SceneVersion.Slot31Scene31,
                    })
                .As<IGraphicsSlotParams>()
                .InstancePerLifetimeScope();

            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<AlternativeFreeSpinsBgSoundComponent>().InstancePerLifetimeScope();

            builder.RegisterType<SpinSoundModelsComponent>().InstancePerLifetimeScope();

            // Built by hand with a fixed 3 by 3 Size and exposed only as
            // BaseActionPlanBuilderComponent, so consumers of that base type receive this builder.
            builder.Register(_ => new SuperStackVideoActionPlanBuilderComponent(new Size(3, 3))).As<
                BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            
            // Consumers resolving FooterComponent receive CleopatraFooterComponent.
            builder.RegisterType<CleopatraFooterComponent>().As<FooterComponent>().InstancePerLifetimeScope();

            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
        }
    }
}
