/*
 * Connects a progress panel component to the slot's free-spin state and to skip events. Load keeps
 * the SlotStateProvider, which ProcessEnvironment uses without a null check, so Load must run
 * first. After that, starting free spins locks the panel and stopping them unlocks it. Subscribe
 * registers the component for skip events, and each one skips the panel's running animation.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components.ProgressPanel;
using TelmeRia.Slot.SlotCommon;
using Slots.Common;
using SkipEvents = TelmeRia.Slot.Events.SkipEvents;

namespace TelmeRia.Slot.Slot.Slot117
{
    class Slot117ProgressPanelComponent : ProgressPanelComponent, IListener<SkipEvents.Triggered>
    {
        private SlotStateProvider _slotState;

        public Slot117ProgressPanelComponent(IProgressPanel progressPanel, ISlotBonus progressBonus) 
            : base(progressPanel, progressBonus)
        {
            WithId(1);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _slotState = context.SlotState;
        }

        public override void ProcessEnvironment()
        {
            base.ProcessEnvironment();

            _slotState.StartFreeSpins += PanelLock;
            _slotState.StopFreeSpins += UnlockPanel;
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);

            // _slotState stays null if Load never ran, and then there are no handlers to remove.
            if (_slotState != null)
            {
                _slotState.StartFreeSpins -= PanelLock;
                _slotState.StopFreeSpins -= UnlockPanel;
            }
            
            base.Unsubscribe();
        }

        void UnlockPanel(SpinResponse spinResponse)
        {
            _progressPanel.SetLock(false);
        }
        
        void PanelLock(SpinResponse spinResponse)
        {
            _progressPanel.SetLock(true);
        }

        public void Handle(SkipEvents.Triggered message)
        {
            _progressPanel.SkipAnimation();
        }
    }
}
