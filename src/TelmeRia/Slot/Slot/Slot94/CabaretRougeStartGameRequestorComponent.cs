/*
 * Repeats the start-game request after free spins, either from the OnEndFreeSpins override or when
 * an OldFreeSpins message has FreeSpin set. It then broadcasts the returned view reels as a
 * CabaretRougeRespins.Restored message. Subscribing also registers the component with the event
 * aggregator so it receives OldFreeSpins.
 */
using System.Threading.Tasks;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot94
{
    internal class CabaretRougeStartGameRequestorComponent : StartGameRequestorComponent, IListener<OldFreeSpins>
    {
        /// <summary>
        /// async void, so the free-spins end does not wait for the restart to finish.
        /// </summary>
        protected override async void OnEndFreeSpins(SpinResponse current, SpinResponse previous)
        {
            await RestartSlot();
        }

        private async Task RestartSlot()
        {
            var response = await DoStartGameRequestAsync();
            // A null response ends the restart without sending Restored.
            if(response == null)
                return;

            await MachineEnvironment.EventAggregator.SendMessageAsync(new CabaretRougeRespins.Restored(response.SpinResponse.ViewReels));
        }

        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.EventAggregator.AddListener(this, false);
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            MachineEnvironment.EventAggregator.RemoveListener(this);
        }

        public async void Handle(OldFreeSpins message)
        {
            if (message.FreeSpin)
            {
                // The reference is held across the restart, so the message's awaiter is not
                // released until Restored has been sent.
                message.Awaiter.AddRef();
                await RestartSlot();
                message.Awaiter.Release();
            }
        }
    }
}
