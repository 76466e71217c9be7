/*
 * Builds the Autofac registrations for another slot game on top of
 * CommonGameStateMachineBuilderModule. The draw-order component is built by a lambda that reads
 * the game's parameters at resolve time. It is given the high icons and a queue assembled by
 * GetIconsDrawOrdewQueue from those same parameters. All registrations are per lifetime scope, so
 * the parameters object that the lambda reads is the one the rest of the scope uses.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components.Sounds;
using TelmeRia.Shared.Slot.StickyIcons;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.StartSlot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.Slot.Slot109;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.BootstrapperModules
{
  public class Slot109BuilderModule : CommonGameStateMachineBuilderModule
  {
    protected override void Load(ContainerBuilder builder)
    {
      base.Load(builder);
      // AsSelf is needed because the draw-order lambda below resolves Slot109SlotParameters by its
      // concrete type. The as-self service and the IGraphicsSlotParams service give one instance
      // per scope.
      builder.RegisterType<Slot109SlotParameters>().AsSelf().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
      builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
      builder.RegisterType<ReferenceAnticipatorsActivatorComponent>().As<AnticipatorsActivatorComponent>().InstancePerLifetimeScope();
      builder.RegisterType<Slot109IconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
      builder.RegisterType<Slot109GameStateMachineComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
      builder.RegisterType<GameConfigIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
      builder.RegisterType<Slot109TightenComponent>().InstancePerLifetimeScope();
      builder.RegisterType<CustomAnticipatorsReelSoundModelComponent>().InstancePerLifetimeScope();
      builder.RegisterType<StickyIconComponent>().InstancePerLifetimeScope();
      // Slot109SlotParameters is resolved twice, but within a scope that is one object. HighIcons
      // therefore reaches the component twice: directly, and again inside the queue.
      builder.Register(c => new Slot109UpperOrderedIconsDrawOrderComponent(c.Resolve<Slot109SlotParameters>().HighIcons, GetIconsDrawOrdewQueue(c.Resolve<Slot109SlotParameters>()))).InstancePerLifetimeScope();
      builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
      builder.Register(c => new AlternativeFreeSpinsBgSoundComponent(new string[] {"reels_spin_0"})).InstancePerLifetimeScope();
      builder.RegisterType<AdditionalFreeSpinsBgComponent>().InstancePerLifetimeScope();
      builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
      // TypedParameter fills whichever constructor parameter has type string with "sound". Any
      // other parameters are still resolved from the container.
      builder.RegisterType<StartSlotAnimationV3Component>().WithParameter(TypedParameter.From("sound")).InstancePerLifetimeScope();
      builder.Register(c => new ScaleComponent(new Vector2D(-30f, 5f), new Vector2D(1.09f, 1.09f))).InstancePerLifetimeScope();
      builder.RegisterType<SlotCenteringComponentLayout>().As<SlotCenteringComponent>().InstancePerLifetimeScope();
      builder.RegisterType<StaticLinesBetManager>().As<GameFeatureManager>().AsSelf().InstancePerLifetimeScope();
    }

    /// <summary>
    /// Concatenates, in this fixed order, the super symbols' ComplexIndex values, HighIcons, the
    /// scatters' IconIndex values, and 15 last. For example, complex indices [20, 21], high icons
    /// [3, 4] and scatter index [9] give [20, 21, 3, 4, 9, 15]. Duplicates are kept, and an empty
    /// collection adds nothing.
    /// </summary>
    private List<int> GetIconsDrawOrdewQueue(Slot109SlotParameters parameters)
    {
      var queue = new List<int>();
      var superSymbols = new List<int>(parameters.SuperSymbols.Select(x => x.ComplexIndex));
      var scatters = new List<int>(parameters.ScatterIcons.Select(v => v.IconIndex));
      var wild = 15;
      queue.AddRange(superSymbols);
      queue.AddRange(parameters.HighIcons);
      queue.AddRange(scatters);
      queue.Add(wild);
      return queue;
    }
  }
}
