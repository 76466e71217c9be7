/*
 * Registers the Slot105 game's services in Autofac over the common state-machine module. These
 * cover the bet manager, graphics params, a footer without lines, icon model and enumeration, and
 * a config-reels preparer. They also cover anticipators, an action-plan builder, a spin listener
 * and two further components, each once per lifetime scope.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.Slot.Slot105;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot105BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterType<StaticLinesBetManager>().AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();
            // Only As is given, so this params class is reachable through IGraphicsSlotParams but
            // not by its own type, unlike the Slot100 and Slot101 params.
            builder.RegisterType<TexasOilSlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            builder.RegisterType<FooterWithGameStateMachine<FooterWithoutLines>>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ShiftIconsConfigReelsPreparer>().As<IConfigReelsPreparer>().InstancePerLifetimeScope();
            builder.RegisterType<GameConfigIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<ReferenceAnticipatorsActivatorComponent>().As<AnticipatorsActivatorComponent>().InstancePerLifetimeScope();
            // The closed generic type is registered as itself, so consumers must request
            // BaseActionPlanBuilderComponent<TexasOilActionPlanBuilder> exactly.
            builder.RegisterType<BaseActionPlanBuilderComponent<TexasOilActionPlanBuilder>>().InstancePerLifetimeScope();
            builder.RegisterType<TexasOilGameLogicComonentListener>().As<SpinGameLogicComponentListener>().InstancePerLifetimeScope();
            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<TexasOilSurpriseWildsAmimationComponent>().InstancePerLifetimeScope();
        }
    }
}
