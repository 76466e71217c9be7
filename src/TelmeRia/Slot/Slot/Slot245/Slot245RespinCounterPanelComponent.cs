/*
 * Shows and drives the respin counter panel. Subscribe listens for respin Start and Recovery
 * messages and for the end-of-respins state finishing. Entering respins shows the panel with the
 * starting count and attaches per-spin handlers. Each request then decrements the counter, and
 * each stop sets it to the server's ReSpinCount. Leaving respins removes the per-spin handlers and
 * hides the panel. Unsubscribe removes every handler in case respins are still active.
 */
namespace TelmeRia.Slot.Slot.Slot245
{
  using Monosyne.Scene.V3;
  using TelmeRia.Shared.Slot.SlotEventSenders;
  using TelmeRia.Slot.Slot.Slot137.Respins;
  using Slots.Common;
  using Monosyne;
  using Monosyne.Ext;
  using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
  using Monosyne.Fsm;

  public class Slot245RespinCounterPanelComponent :
    Slot137RespinCounterPanelComponent,
    IListener<TelmeRia.Core.EventArgs.ReSpins.Start>,
    IListener<TelmeRia.Core.EventArgs.ReSpins.Recovery>
  {
    private readonly IEventAggregator _eventAggregator;
    private readonly IFramePulse _framePulse;
    private readonly TelmeRia.Core.BaseGame.GenericStateMachine.IGameStateMachine<TelmeRia.Core.ReelNetAPI.SpinResponse> _stm;

    public Slot245RespinCounterPanelComponent(
      ISlot137RespinCounterNameConvention nameConvention,
      IEventAggregator eventAggregator,
      IFramePulse framePulse,
      TelmeRia.Core.BaseGame.GenericStateMachine.IGameStateMachine<TelmeRia.Core.ReelNetAPI.SpinResponse> stm,
      int updateDelay)
      : base(nameConvention, updateDelay)
    {
      this._eventAggregator = eventAggregator;
      this._framePulse = framePulse;
      this._stm = stm;
    }

    public override void Subscribe()
    {
      base.Subscribe();        
      // Only the exit handler is attached here. The per-spin handlers are attached later, when
      // respins start or recover.
      this._stm.GetStopToEndRespins().Finished += this.OnRespinsExited;
      this._eventAggregator.AddListener(this);
    }

    public override void Unsubscribe()
    {
      this._stm.GetStopToEndRespins().Finished -= this.OnRespinsExited;
      // Removed here as well as on exit, so unsubscribing during respins leaves no handlers on the
      // state machine.
      this._stm.GetMakeRequest().Entered -= this.OnRespinMakeRequest;
      this._stm.GetStop().ParamedEntered -= this.OnRespinStop;
      this._eventAggregator.RemoveListener(this);
      base.Unsubscribe();
    }

    /// <summary>
    /// async void: waits for the message's awaiter before showing the panel. An exception after the
    /// await is not returned to the sender.
    /// </summary>
    public async void Handle(TelmeRia.Core.EventArgs.ReSpins.Start message)
    {
      await message.Awaiter.Task;
      this.OnRespinsEntered(message.ReSpinsAmount);
    }

    /// <summary>
    /// Replaces the counted-down value with the count in the current response, so local decrements
    /// cannot drift from the server.
    /// </summary>
    private void OnRespinStop(
      TelmeRia.Core.ReelNetAPI.SpinResponse current,
      TelmeRia.Core.ReelNetAPI.SpinResponse previous)
    {
      int reSpinCount = current.ReSpinCount;
      this._framePulse.StartActionAsync(this.GetManualUpdateAction(reSpinCount, false));
    }

    /// <summary>
    /// Lowers the displayed count as each respin request starts, before the response arrives.
    /// </summary>
    private void OnRespinMakeRequest() => this._framePulse.StartActionAsync(this.GetDecrementAction());

    /// <summary>
    /// Recovery shows the panel immediately with the recovered amount, without waiting on an
    /// awaiter.
    /// </summary>
    public void Handle(TelmeRia.Core.EventArgs.ReSpins.Recovery message) => this.OnRespinsEntered(message.ReSpinsAmount);

    private void OnRespinsEntered(int respinCount)
    {
      // Shows the panel before the handlers are attached, so requests and stops only update an
      // already visible counter.
      this.Show(respinCount);
      this._stm.GetMakeRequest().Entered += this.OnRespinMakeRequest;
      this._stm.GetStop().ParamedEntered += this.OnRespinStop;
    }

    /// <summary>
    /// Runs when the end-of-respins stop state finishes. It reverses OnRespinsEntered.
    /// </summary>
    private void OnRespinsExited()
    {
      this._stm.GetMakeRequest().Entered -= this.OnRespinMakeRequest;
      this._stm.GetStop().ParamedEntered -= this.OnRespinStop;
      this.Hide();
    }
  }
}
