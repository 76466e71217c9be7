/*
 * Works out the number of the free spin in progress from the current spin response and hands it to
 * the counter controller.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot290.FreeSpins.Counter;
using Monosyne.Events;

namespace TelmeRia.Slot.Slot.Slot290.FreeSpins.Component;

public class Slot290FreeSpinCounterComponent : SlotComponent
{
    private readonly IGameStateMachine<SpinResponse> _stateMachine;
    private readonly IResponseProvider<SpinResponse> _responseProvider;
    private readonly Slot290CounterController _counterController;

    public Slot290FreeSpinCounterComponent(IGameStateMachine<SpinResponse> stateMachine, IResponseProvider<SpinResponse> responseProvider, Slot290CounterController counterController)
        {
        _stateMachine = stateMachine;
        _responseProvider = responseProvider;
        _counterController = counterController;
        }
    
    private void OnMakeRequest(Event obj)
    {
        // The value is total minus current plus one. With TotalFreeSpins 10 and CurrentFreeSpins
        // 10 this sends 1. With CurrentFreeSpins 7 it sends 4.
        _counterController.UpdateCurrentSpins(
            _responseProvider.Current.TotalFreeSpins - _responseProvider.Current.CurrentFreeSpins + 1);
    }
}
