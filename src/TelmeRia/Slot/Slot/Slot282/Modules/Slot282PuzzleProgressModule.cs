/*
 * Autofac module that wires the puzzle progress feature: the end-bonus popup controller, the
 * panel, listener and view components, the feature activation factory, a hand-built progress
 * panel, and the puzzle bonus. Everything except the popup controller lives once per lifetime
 * scope.
 */
using System.Collections.Generic;
using Autofac;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Shared.Slot.Components.PuzzleFeature;
using TelmeRia.Shared.Slot.Components.PuzzleFeature.Panel;
using TelmeRia.Shared.Slot.SlotCommon.Slot282.Puzzle;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Slot.Slot282.Puzzle;

namespace TelmeRia.Slot.Slot.Slot282.Modules
{
    public class Slot282PuzzleProgressModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // ExternallyOwned means the container will not dispose the controller, so whoever
            // resolves it must dispose it.
            builder.RegisterType<Slot282EndProgressBonusPopupController>().ExternallyOwned();

            builder.RegisterType<Slot282PuzzleProgressPanelComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot282BonusExtraWinEventListenerComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot282EndProgressBonusListenerComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot282PuzzleProgressPanelView>().As<PuzzleProgressPanelView>().InstancePerLifetimeScope();

            builder.RegisterType<PuzzleFeatureActivationFactory>().As<IPuzzleFeatureActivationFactory>().InstancePerLifetimeScope();

            // The panel is constructed by hand, so its list argument (empty) and the literals 0
            // and 2 are fixed here rather than resolved.
            builder.Register(c => new PuzzleProgressPanel(
                c.Resolve<PuzzleProgressPanelView>(),
                c.Resolve<ISlotStateProvider>(),
                new List<int>(),
                0,
                2)).InstancePerLifetimeScope();

            // The bonus id is read from Slot282PuzzleConfig at resolve time. Registering the bonus
            // as ISlotBonus matches the type the panel component's constructor asks for.
            builder.Register(c => new PuzzleProgressBonus(c.Resolve<Slots.Common.StagesBase.IStageHolder>(),
                c.Resolve<Slots.Common.IEventAggregator>()).WithBonusId(c.Resolve<Slot282PuzzleConfig>().PuzzleBonusId))
                .As<ISlotBonus>().InstancePerLifetimeScope();
        }
    }
}
