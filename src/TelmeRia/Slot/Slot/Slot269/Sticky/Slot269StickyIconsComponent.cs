/*
 * Drives the sticky-icon controller from game state machine events and the End message. Entering
 * game init sets the controller up, and entering the request state prepares fireworks while
 * respins run. Leaving the stop state lands the chips added by the last spin. End clears every
 * chip before the win is refreshed.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot253.Footer;
using TelmeRia.Slot.Slot.Slot253.Sticky;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot269.Sticky;

public class Slot269StickyIconsComponent : ListenerSlotComponent, IListener<End>
{
    private readonly ISlot253WinUpdater _updater;
    private readonly IStickyIconsController _controller;

    private readonly IGameStateMachine<SpinResponse> _stm;

    public Slot269StickyIconsComponent(IGameStateMachine<SpinResponse> stm, IStickyIconsController controller, ISlot253WinUpdater updater)
    {
        _stm = stm;
        _updater = updater;
        _controller = controller;
    }

    /// <summary>
    /// The base subscription runs first, then three state-machine hooks are added; Unsubscribe
    /// removes the same three before calling the base, so the two must stay in step.
    /// </summary>
    public override void Subscribe()
    {
        base.Subscribe();
        _stm.GetStop().ParamedExited += AfterSlotStop;
        _stm.GetInitGame().ParamedEntered += OnInitGame;
        _stm.GetMakeRequest().ParamedEntered += AfterMakeRequest;
    }

    public override void Unsubscribe()
    {
        _stm.GetStop().ParamedExited -= AfterSlotStop;
        _stm.GetInitGame().ParamedEntered -= OnInitGame;
        _stm.GetMakeRequest().ParamedEntered -= AfterMakeRequest;
        base.Unsubscribe();
    }

    private void OnInitGame(SpinResponse current, SpinResponse previous)
    {
        _controller.Initialize();
    }

    private void AfterMakeRequest(SpinResponse current, SpinResponse previous)
    {
        // && binds tighter than ||, so this reads previous.ReSpinCount > 0 || (current.ReSpinCount
        // > 0 && current.TotalFreeSpins > 0); e.g. previous 0 and current 3 with 0 total free
        // spins prepares nothing.
        if (previous.ReSpinCount > 0 || current.ReSpinCount > 0 && current.TotalFreeSpins > 0)
        {
            _controller.PrepareFlyIcons();
        }
    }

    private void AfterSlotStop(SpinResponse current, SpinResponse previous)
    {
        // The check uses the previous response, so a stop where the previous response had 1 respin
        // and the current has 0 still lands the chips from that spin.
        if (previous.ReSpinCount > 0)
        {
            _controller.ShowStickyIcons();
        }
    }

    public void Handle(End message)
    {
        _controller.UnstickIcons();
        _updater.UpdateWin();
    }
}
