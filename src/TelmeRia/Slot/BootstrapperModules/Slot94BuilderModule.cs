/*
 * Registers this machine's services in Autofac on top of the common game state machine module.
 * Most registrations map a machine-specific type onto a base type or interface, so a component
 * that asks for the base gets this machine's version. Every registration is one instance per
 * lifetime scope, shared by everything resolved in that scope.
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
using TelmeRia.Slot.Slot.Slot94;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using System.Collections.Generic;
using System.Linq;
using ReelEngineComponentBase = TelmeRia.Shared.Slot.EnvironmentComponents.ReelEngineComponentBase;
using IconDescr = ReelsEngine.IconDescr;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot94BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // The base module's registrations come first, so where it registers the same services,
            // these later ones replace them as Autofac's defaults.
            base.Load(builder);
            builder.RegisterType<CabaretRougeSlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            // Exposed both as FooterComponent and as itself, so both requests return the same
            // instance within a scope.
            builder.RegisterType<CabaretRougeFooterComponent>().As<FooterComponent>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<CabaretRougeActionPlanBuilderComponent>().As<BaseActionPlanBuilderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ShiftIconsConfigReelsPreparer>().As<IConfigReelsPreparer>().InstancePerLifetimeScope();
            builder.RegisterType<GameConfigIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
            builder.RegisterType<DefaultIconsDrawOrderComponent>().InstancePerLifetimeScope();
            // Built by a delegate so the constructor receives this one-element string array, and
            // exposed only as its own type.
            builder.Register(c => new AlternativeFreeSpinsBgSoundComponent(new []{"reels_spin_0"})).InstancePerLifetimeScope();
            builder.RegisterType<CabaretRougeStartGameRequestorComponent>().InstancePerLifetimeScope();
            // TypedParameter hands 1 to the constructor's int parameter (every int parameter, if
            // there are several), while the other parameters are still resolved from the
            // container.
            builder.RegisterType<AnticipatorIconActivatorComponent>().WithParameter(new TypedParameter(typeof(int),1))
                .InstancePerLifetimeScope();
            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FreeSpinsDancersComponent>().InstancePerLifetimeScope();
            // Registering with AsSelf alone means it is resolvable only as
            // OrdinaryDancersComponent.
            builder.RegisterType<OrdinaryDancersComponent>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<RespinExperienceComponent>().As<ExperienceComponent>().InstancePerLifetimeScope();
            builder.RegisterType<CabaretRougeAutoSpinGameLogicComponentListener>().As<SpinGameLogicComponentListener>().InstancePerLifetimeScope();
            builder.RegisterType<ReferenceAnticipatorsActivatorComponent>().As<AnticipatorsActivatorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinMegaWinComponent>().As<MegaWinComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RespinBigWinComponent>().As<BigWinComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
        }
    }
}
