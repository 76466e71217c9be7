/*
 * Re-spins popup controller that reports the collapsing win rather than the base class's amount.
 * After the base end popup has finished, it also publishes a Win event. That event carries the
 * current response's collapsing win and free spins amount.
 */
namespace TelmeRia.Slot.Slot.Slot245
{
  using System.Threading;
  using System.Threading.Tasks;
  using TelmeRia.Core.ReelNetAPI;
  using TelmeRia.Shared.Slot.Events;
  using TelmeRia.Shared.Slot.SlotEventSenders;
  using Slots.Common;

  public class Slot245EventReSpinsPopupController : EventReSpinsPopupController
  {
    public Slot245EventReSpinsPopupController(
      IEventAggregator eventAggregator,
      IResponseProvider<SpinResponse> responseProvider)
      : base(eventAggregator, responseProvider)
    {
    }

    /// <summary>
    /// Supplies the amount the base class shows in its popup.
    /// </summary>
    protected override long GetWinAmount(SpinResponse response) => response.CollapsingWinAmount;

    public override async Task ShowEndPopupAsync(CancellationToken token)
    {
      // Awaited first, so the Win event is sent only after the end popup has completed or thrown.
      await base.ShowEndPopupAsync(token);
      var win = ResponseProvider.Current.CollapsingWinAmount;
      EventAggregator.SendMessage<SlotEvents.Win>(new SlotEvents.Win(win, ResponseProvider.Current.FreeSpinsAmount));
    }
  }
}
