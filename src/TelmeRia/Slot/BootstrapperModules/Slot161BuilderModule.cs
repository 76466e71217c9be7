/*
 * Adds puzzle-progress, footer and popup event components on top of the Slot147 module
 * registrations, and overrides the machine id with 161.
 */
using System.Collections.Generic;
using Autofac;
using TelmeRia.Shared.Slot.Components.PuzzleFeature;
using TelmeRia.Shared.Slot.Components.PuzzleFeature.Panel;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot161;
using Slots.Common;
using Slots.Common.StagesBase;


namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot161BuilderModule : Slot147BuilderModule
    {
        /// <summary>
        /// Passed as the final argument of the PuzzleProgressPanel constructor below.
        /// </summary>
        private const int ProgressivePicturesCount = 4;
        protected override int MachineId => 161;

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterType<MultiEngineDefaultReelEngineComponent>().InstancePerLifetimeScope();

            // Each panel gets its own view and activation factory, while the state provider and
            // ISlotBonus are resolved from the scope, so the panel uses the same bonus instance
            // registered below.
            builder.Register(c =>
                    new PuzzleProgressPanelComponent(new PuzzleProgressPanel(new PuzzleProgressPanelView(),
                        c.Resolve<ISlotStateProvider>(), new List<int>(), 0, ProgressivePicturesCount), c.Resolve<ISlotBonus>(),
                    new PuzzleFeatureActivationFactory()))
                .InstancePerLifetimeScope();
            // Uses bonus id 31, the same value the Slot160 module assigns, and is exposed only as
            // ISlotBonus.
            builder.Register(c =>
                    new PuzzleProgressBonus(c.Resolve<IStageHolder>(), c.Resolve<IEventAggregator>())
                    .WithBonusId(31))
                .As<ISlotBonus>().InstancePerLifetimeScope();

            // Registered only under its own type, with no base type mapping.
            builder.RegisterType<FooterEventSenderComponent>().InstancePerLifetimeScope();
            builder.RegisterType<Slot161ProgressPopupEventSenderComponent>().As<PopupEventSenderComponent>().InstancePerLifetimeScope();
        }
    }
}
