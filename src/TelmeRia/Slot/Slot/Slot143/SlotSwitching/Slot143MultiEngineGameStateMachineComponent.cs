/*
 * Waits for any pending slot switch before a spin request is sent and before the base start
 * handling runs. The request or start logic therefore always sees the settled engine.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot143.SlotSwitching
{
    internal class Slot143MultiEngineGameStateMachineComponent : MultiEngineGameStateMachineComponent
    {
        readonly Slot143SwitchingHelper _switchingHelper;

        public Slot143MultiEngineGameStateMachineComponent(Slot143SwitchingHelper switchingHelper) : base(-1)
        {
            _switchingHelper = switchingHelper;
        }

        public override async Task<SpinResponse> DoRequest()
        {
            await _switchingHelper.SlotSwitching();
            // The spin request is issued only after `SlotSwitching` completes.
            return await base.DoRequest();

        }

        public override async void OnSlotStarted()
        {
            await _switchingHelper.SlotSwitching();
            base.OnSlotStarted();
        }

    }
}
