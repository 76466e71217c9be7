/*
 * Extends the progressive start-bonus component so that, when the base finishes a bonus, it
 * broadcasts ProgressiveBonusFinished to every listener on the machine's event aggregator.
 */
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon.Slot237;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using Monosyne;
using Monosyne.Scene.V3;
using ReelsEngine;
using Slots.Common.Machines;
using Slots.Common.Resources;
using Slots.Common.Screen;
using TelmeRia.Shared.Slot.Events;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot237
{
    internal class Slot237StartBonusComponent : ProgressiveStateMachineStartBonusComponent
    {
        /// <summary>
        /// The flag only passes through to the base constructor; this subclass keeps no state of
        /// its own.
        /// </summary>
        public Slot237StartBonusComponent(bool isClearScreen)
            : base(isClearScreen)
        {
        }

        /// <summary>
        /// Sends ProgressiveBonusFinished carrying the start response and minigame parameters.
        /// </summary>
        protected override void SendBonusFinishEvent(MinigameStartParams startParams)
        {
            MachineEnvironment.EventAggregator.SendMessage(new ProgressiveBonusFinished(StartGameWithBonusResponse, startParams));
        }
    }
}
