/*
 * Worker that closes out a respin round synchronously. It releases the sticky icons, publishes an
 * End message with the respin win and a Win message with the combined total, and fills the field
 * with random icons when no free spins follow.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;
using TelmeRia.Slot.Events.RespinEvents;
using TelmeRia.Slot.Slot.Slot242.Sticky;
using TelmeRia.Slot.Slot.Slot269.Chips;
using TelmeRia.Slot.Slot.Slot287.ReSpins;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot287.Workers;

internal class Slot287FinishRespinsWorker : IWorker
{
    private readonly IResponseProvider<SpinResponse> _response;
    private readonly Slot287RespinWinDataProvider _dataProvider;
    private readonly ISlot242StickyProcessor _stickyProcessor;
    private readonly IGameFieldModifier _gameFieldModifier;
    private readonly IEventPublisher _publisher;

    public Slot287FinishRespinsWorker(IResponseProvider<SpinResponse> response, Slot287RespinWinDataProvider dataProvider, IEventPublisher publisher, ISlot242StickyProcessor stickyProcessor, IGameFieldModifier gameFieldModifier)
    {
        _gameFieldModifier = gameFieldModifier;
        _stickyProcessor = stickyProcessor;
        _dataProvider = dataProvider;
        _publisher = publisher;
        _response = response;
    }

    public Task DoWorkAsync(CancellationToken token)
    {
        _stickyProcessor.UnStickIcons();
        // End carries only the respin part while Win adds the jackpot: with a respin win of 500
        // and a jackpot of 200, End gets 500 and Win gets 700.
        long respinWin = _dataProvider.GetRespinWin();
        _publisher.SendMessage(new End
        {
            WinAmount = respinWin
        });
        _publisher.SendMessage(new Win(respinWin + _dataProvider.GetJackpotWin(), _response.Current.FreeSpinsAmount));
        // Random icons are set only when the response holds no free spins; otherwise the field is
        // left as it is.
        if (_response.Current.FreeSpins.Count == 0)
        {
            _gameFieldModifier.SetRandomIcons();
        }
        return Task.CompletedTask;
    }
}
