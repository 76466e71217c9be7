/*
 * Registers a game's components in Autofac after the common state-machine module has loaded, so
 * that each replaces the base registration for its service. Graphics params, icon model, start
 * bonus, centering, popup sender and action plan builder are exposed as base services. The scatter
 * selector and the four wild components resolve only by their own types. Draw order and free-spin
 * background sound are built by hand with fixed arguments. Every registration has one instance per
 * lifetime scope.
 */
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.StartSlot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.LongIcons;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.Slot.Slot92;
using TelmeRia.Slot.Slot.Slot92.Wilds;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using System.Collections.Generic;
using System.Linq;
using ReelEngineComponentBase = TelmeRia.Shared.Slot.EnvironmentComponents.ReelEngineComponentBase;
using IconDescr = ReelsEngine.IconDescr;

namespace TelmeRia.Slot.BootstrapperModules
{
    /// <summary>
    /// Game with several wild features, each registered as its own scoped component.
    /// </summary>
    public class Slot92BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Runs first, so the registrations below are the ones Autofac resolves by default.
            base.Load(builder);
            builder.RegisterType<Slot92GraphicsSlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<LongIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            // Requests for StartBonusComponent get this game's start bonus.
            builder.RegisterType<Slot92StartBonusComponent>().As<StartBonusComponent>().InstancePerLifetimeScope();
            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
            // Popup events go through this game's sender wherever PopupEventSenderComponent is
            // requested.
            builder.RegisterType<Slot92PopupEventSenderComponent>().As<PopupEventSenderComponent>().InstancePerLifetimeScope();
            // Game-specific draw order built with two lists, the first holding 0 and 1, the second
            // holding 2.
            builder.Register(x => new Slot92IconsDrawOrderComponent(new List<int>() {0, 1}, new List<int>() { 2 }))
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot92ActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            // Registered only as themselves, each wild feature is resolved by its own type and
            // shared within the scope.
            builder.RegisterType<Slot92ScatterGameSelectorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot92RandomWildsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot92CloningWildsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot92StickyWildsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot92OrdinaryWildsComponent>().InstancePerLifetimeScope();
            // The free spins background sound takes an array of sound names; here only one name is
            // given.
            builder.Register(x => new AlternativeFreeSpinsBgSoundComponent(new []{"reels_free_spin_0"})).InstancePerLifetimeScope();
        }
    }
}
