/*
 * Extends the Slot137 registrations with a puzzle progress panel, a puzzle progress bonus, a popup
 * event sender and a Slot160 jackpot component, all per lifetime scope.
 */
using System.Collections.Generic;
using Autofac;
using TelmeRia.Shared.Slot.Components.PuzzleFeature;
using TelmeRia.Shared.Slot.Components.PuzzleFeature.Panel;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.Slot.Slot137.Jackpot;
using TelmeRia.Slot.Slot.Slot152;
using TelmeRia.Slot.Slot.Slot160;
using TelmeRia.Slot.Slot.Slot160.Jackpot;
using Slots.Common;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.BootstrapperModules
{
    public class Slot160BuilderModule : Slot137BuilderModule
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Called first so that the registrations below, such as the jackpot mapping, override
            // matching ones from the base module.
            base.Load(builder);

            // The panel and its view are created fresh inside the lambda, while the state provider
            // and ISlotBonus come from the scope, so the panel shares the scope's single bonus
            // instance.
            builder.Register(c =>
                    new Slot160ProgressPanelComponent(new PuzzleProgressPanel(new PuzzleProgressPanelView(),
                        c.Resolve<ISlotStateProvider>(), new List<int>(), 0, 2), c.Resolve<ISlotBonus>()))
                .InstancePerLifetimeScope();
            // The bonus gets its id from WithBonusId. It is then exposed only as
            // ISlotBonus, so it cannot be resolved by its concrete type.
            builder.Register(c => new PuzzleProgressBonus(c.Resolve<IStageHolder>(), c.Resolve<IEventAggregator>()).WithBonusId(31))
                .As<ISlotBonus>().InstancePerLifetimeScope();

            builder.RegisterType<Slot152ProgressPopupEventSenderComponent>().As<PopupEventSenderComponent>().InstancePerLifetimeScope();

            builder.RegisterType<Slot160JackpotComponent>().As<Slot137JackpotComponent>().InstancePerLifetimeScope();
        }
    }
}
