/*
 * Switches the displayed slot between the regular slot and the respin slot. Initialize builds a
 * Slot190SlotSwitcher over the machine's reel engines and scene. It then picks the slot by asking
 * the feature detector about the start-game spin response, so a game resumed mid-feature opens on
 * the respin slot. After that, Lock It Link start and end events switch to the respin slot and
 * back to the regular slot. Each switch happens only after the event's awaiter task completes.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Shared.Slot.Components.LockItLink.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot190.SlotSwitch;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Core;
using Monosyne;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using SpinResponse = TelmeRia.Core.ReelNetAPI.SpinResponse;

namespace TelmeRia.Slot.Slot.Slot190
{
    internal class Slot190SlotSwitcherComponent : ListenerSlotComponent, IListener<LockItLinkEvents.Start>,
        IListener<LockItLinkEvents.End>
    {
        private const int RegularSlotIndex = 0;
        private const int RespinSlotIndex = 1;

        private readonly IActivityEngineDetector _featureDetector;
        private ISlotSwitcher _switcher;

        public Slot190SlotSwitcherComponent(IActivityEngineDetector featureDetector)
        {
            _featureDetector = featureDetector;
        }

        public override void Initialize()
        {
            base.Initialize();

            _switcher = CreateSlotSwitcher();

            SpinResponse response = MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse;
            SetRespinSlot(_featureDetector.IsActive(response.ViewReels, response));
        }

        private ISlotSwitcher CreateSlotSwitcher()
        {
            // The cast requires a multi-engine machine environment; any other environment throws
            // InvalidCastException.
            var machineEnvironment = (MultiEngineMachineEnvironment)MachineEnvironment;
            // Modes 0 and 1 are passed alongside slot indexes 0 and 1. The respin slot controls
            // the engines listed in RespinEngineIndexes.
            var switcher = new Slot190SlotSwitcher(machineEnvironment.MultiReelEngines.ReelEngines, machineEnvironment.SlotScene,
                RegularSlotIndex, RespinSlotIndex, 0,
                RespinSlotIndex, Slot190Constants.RespinEngineIndexes);
            switcher.Initialize();

            return switcher;
        }

        private void SetRespinSlot(bool value)
        {
            _switcher.Switch(value ? RespinSlotIndex : RegularSlotIndex);
        }

        /// <summary>
        /// Because the handler is async void, the switch runs as a continuation once the awaiter
        /// finishes, and the sender does not wait for it.
        /// </summary>
        public async void Handle(LockItLinkEvents.Start message)
        {
            await message.Awaiter.Task;
            SetRespinSlot(true);
        }

        public async void Handle(LockItLinkEvents.End message)
        {
            await message.Awaiter.Task;
            SetRespinSlot(false);
        }
    }
}
