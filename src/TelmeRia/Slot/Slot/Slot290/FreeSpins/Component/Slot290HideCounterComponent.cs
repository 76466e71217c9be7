/*
 * Resets the free-spin counter when a spin series ends. On Subscribe, one handler is attached to
 * the Entered event of both the end-of-re-spins state and the end-of-free-spins state. Unsubscribe
 * detaches it from both. When either state is entered, the counter is hidden and then cleared, so
 * the next series starts with an empty counter.
 */
using System;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using Monosyne.Handlers;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot290.FreeSpins.Counter;

namespace TelmeRia.Slot.Slot.Slot290.FreeSpins.Component;

public class Slot290HideCounterComponent : SlotComponent
{
    private readonly IGameStateMachine<SpinResponse> _stateMachine;
    private readonly Slot290CounterController _counterController;

    public Slot290HideCounterComponent(IGameStateMachine<SpinResponse> stateMachine, Slot290CounterController counterController)
    {
        _stateMachine = stateMachine;
        _counterController = counterController;
    }

    public override void Subscribe()
    {
        base.Subscribe();
        // The same handler serves both states, so re-spins and free spins end the same way.
        _stateMachine.GetEndOfReSpins().Entered += OnEndSpins;
        _stateMachine.GetEndOfFreeSpins().Entered += OnEndSpins;
    }

    public override void Unsubscribe()
    {
        _stateMachine.GetEndOfReSpins().Entered -= OnEndSpins;
        _stateMachine.GetEndOfFreeSpins().Entered -= OnEndSpins;
        base.Unsubscribe();
    }

    private void OnEndSpins()
    {
        // The counter is hidden before it is cleared.
        _counterController.Hide();
        _counterController.ClearCounter();
    }
}
