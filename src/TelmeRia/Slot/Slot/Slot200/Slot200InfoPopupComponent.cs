/*
 * Shows the tooltip popup on start only when the base condition holds, the current stop response
 * has no respins left, and the injected provider reports IsCollected.
 */
#nullable disable
using TelmeRia.Slot.Slot.Slot163;
using TelmeRia.Slot.BoardGame;

namespace TelmeRia.Slot.Slot.Slot200
{
  internal class Slot200InfoPopupComponent : Slot163JackpotTooltipComponent
  {
    private readonly IBoardGameCollectStatusProvider _collectStatusProvider;

    public Slot200InfoPopupComponent(IBoardGameCollectStatusProvider collectStatusProvider)
    {
      _collectStatusProvider = collectStatusProvider;
    }

    protected override string ButtonId => "tooltip_btn";

    protected override bool ShowOnStartCondition => base.ShowOnStartCondition &&
                                                    GameStateMachine.Stop.CurrentResponse.ReSpinCount == 0 &&
                                                    _collectStatusProvider.IsCollected;
  }
}
