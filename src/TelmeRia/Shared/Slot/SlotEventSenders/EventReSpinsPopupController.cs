using System.Threading;
using System.Threading.Tasks;
using Slots.Common;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using ReSpins = TelmeRia.Core.EventArgs.ReSpins;

namespace TelmeRia.Shared.Slot.SlotEventSenders
{
    /// <summary>
    /// Shows the re-spin popups through events: the start and the end of a round are sent as
    /// ReSpins.Start and ReSpins.End with an awaiter, which their popup holds until it closes; a
    /// recovered round is announced with ReSpins.Recovery. The counts are the current response's (its
    /// total re-spins as the most there are), the end's win what GetWinAmount reads from it.
    /// </summary>
    public class EventReSpinsPopupController : IReSpinsPopupController, IReSpinsRecoveryController
    {
        protected readonly IEventAggregator EventAggregator;
        protected readonly IResponseProvider<SpinResponse> ResponseProvider;

        public EventReSpinsPopupController(IEventAggregator eventAggregator, IResponseProvider<SpinResponse> responseProvider)
        {
            EventAggregator = eventAggregator;
            ResponseProvider = responseProvider;
        }

        protected virtual long GetWinAmount(SpinResponse response) => response.WinAmount;

        public virtual async Task ShowStartPopupAsync(CancellationToken token)
        {
            var response = ResponseProvider.Current;
            var awaiter = new Awaiter();
            awaiter.AddRef();
            EventAggregator.SendMessage(new ReSpins.Start(awaiter, response.TotalReSpins, response.ReSpinCount));
            await awaiter.Task;
        }

        public virtual async Task ShowEndPopupAsync(CancellationToken token)
        {
            var response = ResponseProvider.Current;
            var awaiter = new Awaiter();
            awaiter.AddRef();
            EventAggregator.SendMessage(new ReSpins.End(awaiter, response.TotalReSpins, response.ReSpinCount, GetWinAmount(response)));
            await awaiter.Task;
        }

        public void ProcessRecovery()
        {
            var response = ResponseProvider.Current;
            EventAggregator.SendMessage(new ReSpins.Recovery(response.TotalReSpins, response.ReSpinCount));
        }
    }
}
