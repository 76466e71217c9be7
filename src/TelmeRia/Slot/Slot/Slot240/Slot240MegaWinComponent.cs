/*
 * Shows the mega-win popup through the base component, except that on the last free spin it is
 * held back and sent when the end-of-free-spins state exits. Subscribe attaches the exit handler
 * after the base subscription, and Unsubscribe detaches it before the base unsubscription.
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

/// <summary>
/// Mirrors the big-win component: on the last free spin the mega-win popup waits until the
/// end-of-free-spins state exits.
/// </summary>
internal class Slot240MegaWinComponent : MegaWinComponent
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

    protected override bool ShouldShowMegaWinOnRunnable(ExtraWinType winType) =>
        !IsLastFreeSpin() && MegaWinCondition(winType);

    /// <summary>
    /// Compares the free-spin counts of the current and previous responses: previous 1 and current
    /// 0 gives true, while previous 0 and current 0 gives false.
    /// </summary>
    protected bool IsLastFreeSpin() =>
        CurrentResponse.FreeSpins.Count == 0 && PreviousResponse.FreeSpins.Count > 0;

    private void OnEndOfFreeSpinsParamedExited(SpinResponse current, SpinResponse previous)
    {
        if (MegaWinCondition(current.WinType))
        {
            // The new awaiter is not awaited, so the mega-win event is raised without waiting for
            // it.
            SendMegaWinEvent(new Awaiter<bool>(), current.WinAmount);
        }
    }
}
