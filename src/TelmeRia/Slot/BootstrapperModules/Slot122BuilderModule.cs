/*
 * Autofac module that wires the Slot122 game's services on top of the multi-engine base module. It
 * registers slot parameters, footer, icon, progress-panel, animation, sound and bet-manager
 * components, each once per lifetime scope, so every consumer inside one game scope shares a
 * single instance. Several registrations bind a Slot122 subtype under a shared base type, so code
 * that asks for the base type gets the Slot122 behavior. The progress panel is built as a chain:
 * the panel resolves the view, and the panel component resolves the panel, so all three share the
 * same scoped objects.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.BootstrapperModules;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot119;
using TelmeRia.Slot.Slot.Slot122;
using TelmeRia.Slot.Slot.Slot122.Animations;
using TelmeRia.Slot.Slot.Slot122.Progressive;
using TelmeRia.Slot.Slot.Slot122.ReferenceObjects;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Slot.SlotCommon.Slot122;
using Monosyne;
using Slots.Common;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot122BuilderModule : MultiEngineComponentsBuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Runs first so that, under Autofac's rule that the last registration wins, any
            // service the base module also registers resolves to the bindings below.
            base.Load(builder);

            builder.Register(c => PostConstructionFactory.Create(() => new Slot122SlotParams()))
                .As<IGraphicsSlotParams>().InstancePerLifetimeScope();
            // As<T> replaces the default self-binding, so each of these concrete types can be
            // resolved only through the base type named and not by its own type.
            builder.RegisterType<Slot122StartBonusComponent>().As<StartBonusComponent>().InstancePerLifetimeScope();
            builder.RegisterType<FooterWithTotalWinComponent>().As<FooterComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot122IconModelComponent>().As<DefaultIconModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot122FooterEventSenderComponent>().As<FooterEventSenderComponent>()
                .InstancePerLifetimeScope();
            // A lambda registration without As is exposed under the lambda's concrete return type,
            // which here is AlternativeFreeSpinsBgSoundComponent.
            builder.Register(c => new AlternativeFreeSpinsBgSoundComponent(new[] {"reels_spin_0"}))
                .InstancePerLifetimeScope();
            builder.RegisterType<Game119NetAPIProviderFactory>().As<IProviderFactory>().InstancePerLifetimeScope();

            builder.Register(c => new DeinitializeIconsVideoComponent(57)).
                InstancePerLifetimeScope();
            builder.Register<ScaleComponent>(c => new ScaleComponent(new Vector2D(-15f, -5f)
                , new Vector2D(1.105f, 1.105f))).InstancePerLifetimeScope();
            
            // Enumerable.Range(30, 30) yields the 30 ids from 30 through 59. The cash component
            // below gets an identical range that is built separately.
            builder.Register(c => new MultiEngineStickyIconsDrawOrderComponent(
                Enumerable.Range(30, 30).ToList(), 
                new[] { -1 })).InstancePerLifetimeScope();
            builder.Register(c => new Slot122IconsCashComponent(Enumerable.Range(30, 30).ToList())).InstancePerLifetimeScope();
            
            // Registered as both IProgressPanelView and ProgressPanelView, so either lookup
            // returns the one scoped view. Its Slot122ReferenceFlyingBatComponent dependency is
            // registered further down. Autofac resolves when the view is first built, so the order
            // of registration here does not matter.
            builder.Register<ProgressPanelView>(c => new Slot122ProgressPanelView(c.Resolve<Slot122ReferenceFlyingBatComponent>(),
                    c.Resolve<IEventAggregator>(),
                    new List<List<int>> {Slot122Helper.LeftSlotProgressiveIcons, Slot122Helper.RightSlotProgressiveIcons},
                    new List<List<int>> {Slot122Helper.LeftSlotProgressiveEmptyIcons, Slot122Helper.RightSlotProgressiveEmptyIcons})
                    .WithSkipAnimation()
                    .WithName("progress_bar_holder"))
                .As<IProgressPanelView>()
                .AsSelf()
                .InstancePerLifetimeScope();
            // Takes the view through IProgressPanelView and so gets the same instance as above. It
            // also gets the progressive icon lists in the same left-then-right order the view
            // received, plus a two-entry list of vectors.
            builder.Register(c => new Slot122ProgressPanel(
                    c.Resolve<IProgressPanelView>(),
                    new List<List<int>> {Slot122Helper.LeftSlotProgressiveIcons, Slot122Helper.RightSlotProgressiveIcons},
                    new List<Vector2D> {new Vector2D(0, -3), new Vector2D(-5, 0)}))
                .InstancePerLifetimeScope();
            builder.Register(c => new Slot122ProgressPanelComponent(c.Resolve<Slot122ProgressPanel>()).WithId(0))
                .InstancePerLifetimeScope();
            builder.Register(c => new Slot122AnticipatorIconsActivatorComponent(
                new List<List<int>> {Slot122Helper.BaseSlotAnticipatedAnimationIconsIds,
                Slot122Helper.ColossalSlotAnticipatedAnimationIconsIds})).InstancePerLifetimeScope();

            builder.RegisterType<Slot122ReferenceFeatureActivator>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot122FliyngAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot122ReferenceFlyingBatComponent>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<Slot122SlotStopComponent>().AsSelf().InstancePerLifetimeScope();

            builder.RegisterType<RandomSlotSoundsComponent>().InstancePerLifetimeScope();
            builder.RegisterType<TotalWinAnimationComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot122IconCorrector>().InstancePerLifetimeScope();
            builder.RegisterType<AdditionalFreeSpinsBgComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot122ColossalReelFreeSpinsBgComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot122CustomAnticipatorsReelSoundModelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot122ScatterAnimationComponent>().As<ScatterAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot122RegularSpinAnimationComponent>().As<RegularSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot122FreeSpinAnimationComponent>().As<FreeSpinAnimationComponent>()
                .InstancePerLifetimeScope();
            builder.RegisterType<Slot122BonusSpinAnimationComponent>().As<BonusAnimationComponent>()
                .InstancePerLifetimeScope();
            // Bound as itself and as GameFeatureManager, so both lookups within a scope return one
            // shared bet manager.
            builder.RegisterType<StaticLinesBetManager>().AsSelf().As<GameFeatureManager>().InstancePerLifetimeScope();
        }
    }
    
}
