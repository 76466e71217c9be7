/*
 * Autofac module for slot machine 117, built on CommonGameStateMachineBuilderModule. It replaces
 * the game logic, icon model and footer event sender, and builds a chain of progress objects in
 * order: view, then panel, then panel component together with the progress bonus. A scatter
 * selector is also constructed by hand, wrapping a scatter bonus that takes the event aggregator
 * and the footer from the same scope. Since everything is per lifetime scope, these hand-built
 * objects share their dependencies with the rest of the scope.
 */
using Autofac;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Components.DrawOrder;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot117;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot117;
using Monosyne;
using Slots.Common;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot117BuilderModule : CommonGameStateMachineBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            
            builder.RegisterType<Slot117SlotParams>().As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            // The slot-specific state machine is registered as BaseGameLogicComponent, so it
            // supplies the game logic when that service is resolved.
            builder.RegisterType<Slot117GameStateMachineComponent>().As<BaseGameLogicComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot117IconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            // The closed generic is registered as itself, with Slot117ActionPlanBuilder as the
            // type argument.
            builder.RegisterType<BaseActionPlanBuilderComponent<Slot117ActionPlanBuilder>>().InstancePerLifetimeScope();
            builder.RegisterType<GameConfigIconEnumeratorComponent>().As<IconEnumeratorComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot117FooterEventSenderComponent>().As<FooterEventSenderComponent>().InstancePerLifetimeScope();
            
            builder.RegisterType<SlotCenteringComponentLayout>().As<Components.SlotCenteringComponent>().InstancePerLifetimeScope();
            
            // The view gets the scope's IEventAggregator, and WithSkipAnimation is applied before
            // registration. The panel below resolves this same instance.
            builder.Register(c => new Slot117ProgressPanelView(c.Resolve<IEventAggregator>()).WithSkipAnimation()).AsSelf().InstancePerLifetimeScope();

            // The panel is built from the view registered just above and
            // Slot117Constants.ProgressIcons. The panel component then resolves this panel along
            // with Slot117ProgressBonus, all from one scope.
            builder.Register(c => new Slot117ProgressPanel(c.Resolve<Slot117ProgressPanelView>(),
              Slot117Constants.ProgressIcons)).AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot117ProgressBonus>().InstancePerLifetimeScope();
            builder.Register(c => new AlternativeFreeSpinsBgSoundComponent(new string[]{"reels_spin_0"})).InstancePerLifetimeScope();
            
            //SlotCommon
            builder.Register(c => new Slot117ProgressPanelComponent(
                c.Resolve<Slot117ProgressPanel>(), c.Resolve<Slot117ProgressBonus>())).InstancePerLifetimeScope();
            // The scatter bonus is given 14 and 13, the scope's event aggregator, and the
            // FooterComponent registered earlier in this module, then configured with
            // Slot117Constants.MiniGameIds before being wrapped in the selector.
            builder.Register(c =>
                new Slot117ScatterSelectorComponent(
                    new Slot117ScatterBonus(
                        c.Resolve<IEventAggregator>(), 14, 13, c.Resolve<FooterComponent>()).WithIds(
                        Slot117Constants.MiniGameIds))).InstancePerLifetimeScope();

            builder.Register(c =>
                new UpperOrderedIconsDrawOrderComponent(Slot117Constants.UpperOrderedIcons)).InstancePerLifetimeScope();
            builder.Register(c => new ScaleComponent(new Vector2D(-44f, -4f), new Vector2D(1.11f, 1.11f))).InstancePerLifetimeScope();
            // The graphics params are resolved twice to read ReelCount and WildIcons. Both calls
            // return the same per-scope instance. The literal 1 and
            // Slot117Constants.WildReelsIndexes complete the constructor arguments.
            builder.Register(c =>
                new Slot117HideUnderExpandedActivatorComponent(c.Resolve<SlotCommon.IGraphicsSlotParams>().ReelCount,
                    c.Resolve<SlotCommon.IGraphicsSlotParams>().WildIcons,
                    1, Slot117Constants.WildReelsIndexes))
                .InstancePerLifetimeScope();

            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();

            builder.RegisterType<AdditionalFreeSpinsBgComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot117SubstituteIconComponent>().InstancePerLifetimeScope();
            // Registered as GameFeatureManager and as itself, sharing a single instance per scope.
            builder.RegisterType<StaticLinesBetManager>().As<GameFeatureManager>().InstancePerLifetimeScope().AsSelf();
        }
    }
}
