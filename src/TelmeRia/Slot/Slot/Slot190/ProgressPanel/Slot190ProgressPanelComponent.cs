/*
 * Hooks a Slot190 progress panel into the machine event flow. It picks the active progressive
 * state from the current or start-game response and adds a multiplier prize to the win when that
 * checkpoint is present. It locks or unlocks the panel around lock-it-link rounds, free spins and
 * progressive bonuses. Subscribe adds this object as a listener after the base subscription, and
 * Unsubscribe removes it first.
 */
using System.Threading.Tasks;
using TelmeRia.Slot.Components.ProgressPanel;
using Monosyne.Events;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot190.ProgressPanel
{
    internal class Slot190ProgressPanelComponent : ProgressPanelComponent<Slot190ProgressPanel, ISlotBonus>, IListener<TelmeRia.Shared.Slot.Components.LockItLink.Events.LockItLinkEvents.Start>, IListener<TelmeRia.Shared.Slot.Components.LockItLink.Events.LockItLinkEvents.End>, IListener<TelmeRia.Core.EventArgs.FreeSpins.Start>, IListener<TelmeRia.Core.EventArgs.FreeSpins.End>, IListener<TelmeRia.Core.EventArgs.FreeSpins.Recovery>, IListener<TelmeRia.Shared.Slot.Events.SlotEvents.ProgressiveBonusFinished>
    {
        private readonly IDictionary<int, int> _stateIdToLevel;

        public Slot190ProgressPanelComponent(Slot190ProgressPanel panel, IDictionary<int, int> stateIdToLevel)
            : base(panel, new NullSlotBonus { BonusIds = new List<int>()})
        {
            _stateIdToLevel = stateIdToLevel;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        protected override void OnInitToIdle(Event e)
        {
        }

        /// <summary>
        /// Clears the IsBonus flag that UpdateProgressAsync set and finishes at once.
        /// </summary>
        protected override Task ProgressBonus(ProgressResult progressResult, ProgressiveState progressiveDto)
        {
            progressResult.IsBonus = false;
            return Task.CompletedTask;
        }

        protected override void SendWinMessage()
        {
            // Only a checkpoint of this win type adds to the response's win; with no checkpoints
            // or no match, the win stays unchanged and no message is sent.
            var winCheckpoint = ProgressiveState.checkpoints?.FirstOrDefault(i => i.winType == "COLLECT_AVG_BET_MULTIPLIER_PRIZE");

            if (winCheckpoint != null)
            {
                // For example, averageBet 100 and value 2.5 add 250; the product is truncated to
                // long.
                CurrentResponse.WinAmount += (long)(winCheckpoint.averageBet * winCheckpoint.ValueAsDouble());
                MachineEnvironment.EventAggregator.SendMessage(new TelmeRia.Shared.Slot.Events.SlotEvents.Win(CurrentResponse.WinAmount, CurrentResponse.FreeSpinsAmount));
            }
        }

        /// <summary>
        /// Returns the first unstopped state whose id is in the level map, and First throws when
        /// none matches. The start-game spin response is used only while CurrentResponse is null.
        /// </summary>
        protected override ProgressiveState ProgressiveState => (CurrentResponse ?? (MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse)).ProgressiveStates.First(state => _stateIdToLevel.ContainsKey(state.id) && !state.stopped);

        public void Handle(TelmeRia.Shared.Slot.Components.LockItLink.Events.LockItLinkEvents.Start message) => _progressPanel.SetLock(true);

        public void Handle(TelmeRia.Shared.Slot.Components.LockItLink.Events.LockItLinkEvents.End message) => _progressPanel.SetLock(false);

        public async void Handle(TelmeRia.Core.EventArgs.FreeSpins.Start message)
        {
            // Locks only after the message's awaiter completes.
            await message.Awaiter.Task;
            _progressPanel.SetLock(true);
        }

        public async void Handle(TelmeRia.Core.EventArgs.FreeSpins.End message)
        {
            await message.Awaiter.Task;
            _progressPanel.SetLock(false);
        }

        public void Handle(TelmeRia.Core.EventArgs.FreeSpins.Recovery message) => _progressPanel.SetLock(true);

        public void Handle(TelmeRia.Shared.Slot.Events.SlotEvents.ProgressiveBonusFinished message)
        {
            // Replaces the stored states with those of the new start game before ProgressiveState
            // is read, so the level change sees the next unstopped state.
            CurrentResponse.ProgressiveStates = message.StartGame.SpinResponse.GetProgressiveStates().ToList();
            _progressPanel.ChangeLevel(ProgressiveState);
            // The lock stays on only when the response carries the STACKED_ICONS feature.
            _progressPanel.SetLock(CurrentResponse.IsFeatureExists("STACKED_ICONS"));
        }
    }
}
