/*
 * Keeps the visible slot in step with respins. Initialize builds the switcher and shows the respin
 * slot if the restart response already has respins active. After that, the respin start and end
 * events switch to the respin slot or the regular slot.
 */
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.Slot.Slot197.Minigame;
using TelmeRia.Slot.Slot.Slot197.Scoops;
using Slots.Common;


namespace TelmeRia.Slot.Slot.Slot197.Respins
{
    internal class Slot197SlotSwitcherComponent : ListenerSlotComponent, IListener<Events.RespinEvents.Start>, IListener<Events.RespinEvents.End>
    {
        /// <summary>
        /// Each index serves both as the slot node index and as the switch mode, so 0 means regular
        /// and 1 means respin in both roles.
        /// </summary>
        private const int RegularSlotIndex = 0;
        private const int ReSpinSlotIndex = 1;
        private readonly IActivityEngineDetector _reSpinDetector;
        private ISlotSwitcher _slotSwitcher;
        
        public Slot197SlotSwitcherComponent(IActivityEngineDetector reSpinDetector) 
        {
            _reSpinDetector = reSpinDetector;
        }

        public override void Initialize()
        {
            base.Initialize();

            _slotSwitcher = CreateSlotSwitcher();
            var response = MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse;
            SetReSpinSlot(_reSpinDetector.IsActive(response.ViewReels, response));
        }

        private ISlotSwitcher CreateSlotSwitcher()
        {
            // The cast requires a multi-engine environment; any other environment type throws
            // InvalidCastException here.
            var innerEnv = (MultiEngineMachineEnvironment) MachineEnvironment;

            var switcher = new Slot197SlotSwitcher(
                innerEnv.MultiReelEngines.ReelEngines,
                innerEnv.SlotScene,
                RegularSlotIndex,
                ReSpinSlotIndex,
                RegularSlotIndex,
                ReSpinSlotIndex,
                Slot197Constants.ReSpinEngineIndexes);

            // Initialize registers the activation controllers, so it must run before the first
            // Switch call.
            switcher.Initialize();

            return switcher;
        }

        private void SetReSpinSlot(bool value)
        {
            _slotSwitcher.Switch(value ? ReSpinSlotIndex : RegularSlotIndex);
        }
        
        public void Handle(Events.RespinEvents.Start message)
        {
            SetReSpinSlot(true);
        }

        public void Handle(Events.RespinEvents.End message)
        {
            SetReSpinSlot(false);
        }
    }
}
