/*
 * Respins animation component for slot 100 that holds the slot parameters and a
 * JackAndBeanReSpinsAnimationBuilder. It has two event handlers: one announces an open popup
 * through the machine's event aggregator, and the other tells the builder to clear the respin
 * wilds.
 */
using TelmeRia.Core.BaseGame;
using static TelmeRia.Core.BaseGame.ActionPlans;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.RespinsSlot;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Events;
using ReelsEngine;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot100
{
    internal class JackAndBeanReSpinsAnimationComponent : RespinsAnimationComponent
    {
        private readonly JackAndBeanSlotParams _parameters;
        /// <summary>
        /// The handler below calls into this builder, so it must be assigned before that handler
        /// runs.
        /// </summary>
        private JackAndBeanReSpinsAnimationBuilder _builder;

        public JackAndBeanReSpinsAnimationComponent(JackAndBeanSlotParams parameters)
        {
            _parameters = parameters;
        }

        private void ToBusySpin(Event e)
        {
            // Sends PopupIsOpened through the event aggregator with SendMessageAsync, so this
            // handler does not wait for the listeners.
            MachineEnvironment.EventAggregator.SendMessageAsync(new SlotEvents.PopupIsOpened());
        }

        private void ToMakeRequestOnTriggered(Event e)
        {
            _builder.StopReSpinAnimation();
        }
    }
}
