/*
 * Moves the big win for the final free spin from the usual runnable step to the exit of the
 * end-of-free-spins state. The runnable check is blocked when the current response has no free
 * spins left but the previous one had some. The exit handler then shows the big win for the
 * current response if its win type qualifies.
 */
using Monosyne.Scene.V3;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.FooterEvents;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.ExtraWinsComponents;

namespace TelmeRia.Slot.Slot.Slot240;

internal class Slot240BigWinComponent : BigWinComponent
{
    public override void Subscribe()
    {
        base.Subscribe();
        GameStateMachine.EndOfFreeSpins.ParamedExited += OnEndOfFreeSpinsParamedExited;
    }

    public override void Unsubscribe()
    {
        if (GameStateMachine != null)
            GameStateMachine.EndOfFreeSpins.ParamedExited -= OnEndOfFreeSpinsParamedExited;
        base.Unsubscribe();
    }

    protected override bool ShouldShowBigWinOnRunnable(ExtraWinType wiType) =>
        !IsLastFreeSpin() && BigWinCondition(wiType);

    protected bool IsLastFreeSpin() =>
        CurrentResponse.FreeSpins.Count == 0 && PreviousResponse.FreeSpins.Count > 0;

    private void OnEndOfFreeSpinsParamedExited(SpinResponse current, SpinResponse previous)
    {
        if (BigWinCondition(current.WinType))
        {
            SendBigWinEvent(new Awaiter<bool>(), current.WinAmount);
        }
    }
}
