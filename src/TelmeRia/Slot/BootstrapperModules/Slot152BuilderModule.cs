/*
 * Extends the machine 119 registrations with the puzzle progress feature, a multi-engine reel
 * engine and a 152 jackpot component. It calls the base Load first, so these entries override any
 * registration of the same service made there. Because the panel view is one per lifetime scope,
 * the panel and anything else that resolves the view in that scope share it.
 */
using System.Collections.Generic;
using Autofac;
using TelmeRia.Shared.Slot.Components.PuzzleFeature;
using TelmeRia.Shared.Slot.Components.PuzzleFeature.Panel;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot152;
using TelmeRia.Slot.Common.Infra;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot152BuilderModule : Slot119BuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            
            builder.RegisterType<MultiEngineDefaultReelEngineComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<Slot152JackpotComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<PuzzleProgressPanelView>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<PuzzleProgressPanelComponent>()
                .InstancePerLifetimeScope();
            
            // Exposed only as PopupEventSenderComponent, so code that depends on the base sender
            // gets this 152 variant.
            builder.RegisterType<Slot152ProgressPopupEventSenderComponent>()
                .As<PopupEventSenderComponent>()
                .InstancePerLifetimeScope();
            
            builder.RegisterType<PuzzleFeatureActivationFactory>()
                .As<IPuzzleFeatureActivationFactory>()
                .InstancePerLifetimeScope();
            
            builder.Register(c => new PuzzleProgressPanel(
                    c.Resolve<PuzzleProgressPanelView>(),
                    c.Resolve<ISlotStateProvider>(),
                    new List<int>(),
                    0,
                    2))
                .InstancePerLifetimeScope();

            // Only ISlotBonus is exposed. The bonus is built with the scope's stage holder and
            // event aggregator and then given its bonus id through WithBonusId.
            builder.Register(c => new PuzzleProgressBonus(c.Resolve<IStageHolder>(), c.Resolve<Slots.Common.IEventAggregator>())
                    .WithBonusId(31)
                )
                .As<ISlotBonus>()
                .InstancePerLifetimeScope();
        }
    }
}
