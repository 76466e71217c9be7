/*
 * Builds the Autofac registrations for one slot game. Load first runs the registrations of
 * CommonGameStateMachineBuilderModule, then adds this game's parameters, bet manager, footer,
 * icon, anticipation, sound, animation and layout components. Every registration here is
 * InstancePerLifetimeScope, so all resolutions within one lifetime scope share a single instance
 * of each service.
 */
using Autofac;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.Slot.Slot108;
using TelmeRia.Slot.Slot.Slot94;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using System.Collections.Generic;
using Monosyne;

namespace TelmeRia.Slot.BootstrapperModules
{
  public class Slot108BuilderModule : CommonGameStateMachineBuilderModule
  {
    protected override void Load(ContainerBuilder builder)
    {
      // This runs before the game-specific lines. Where the base module registers the same
      // service, the registration below wins, because Autofac resolves the last registration made
      // for a service.
      base.Load(builder);
      builder.RegisterType<Slot108SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
      // The manager is exposed both as GameFeatureManager and as StaticLinesBetManager. Within one
      // scope, both services return the same instance.
      builder.RegisterType<StaticLinesBetManager>().As<GameFeatureManager>().AsSelf().InstancePerLifetimeScope();
      builder.RegisterType<Slot108SubstituteWildComponent>().InstancePerLifetimeScope();
      builder.RegisterType<Slot108SubstituteIconIdManager>().InstancePerLifetimeScope();
      builder.RegisterType<FooterWithGameStateMachine<FooterWithTotalWinWithoutLines>>().As<FooterComponent>().InstancePerLifetimeScope();
      builder.RegisterType<SymbolIconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
      builder.RegisterType<Slot108ActionPlanBuilderComponent>().InstancePerLifetimeScope();
      builder.RegisterType<GameConfigIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
      builder.RegisterType<ReferenceAnticipatorsActivatorComponent>().As<AnticipatorsActivatorComponent>().InstancePerLifetimeScope();
      builder.RegisterType<WelcomeSoundComponent>().InstancePerLifetimeScope();
      builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
      builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
      // These lambda registrations build the object when it is resolved. Their constructor
      // arguments are fixed here rather than looked up in the container.
      builder.Register(c => new Slot108BurningAnimationComponent(Slot108Constants.BurningWildIconIds)).InstancePerLifetimeScope();
      builder.Register(c => new AnticipatorIconActivatorComponent(11)).InstancePerLifetimeScope();
      builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
      // Two literal icon id lists are passed. The second list puts 22 and 23 ahead of the same
      // three ids as the first. A fresh pair of lists is created for each lifetime scope.
      builder.Register(c => new DefaultIconsDrawOrderComponent(new List<int>()
        {
          12,
          13,
          11
        },
        new List<int>()
        {
          22,
          23,
          12,
          13,
          11
        })).InstancePerLifetimeScope();
    }
  }
}
