/*
 * Drives the scene node with id "cheetah" through its state machine: Show posts "single" when the
 * current spin response has any free spins and "double" otherwise, and Hide posts "default".
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using System;

namespace TelmeRia.Slot.Slot.Slot253.Respin;

public class CatsController : ICatsController
{
    private readonly IResponseProvider<SpinResponse> _response;
    private readonly Lazy<ControlNode> _cats;

    public CatsController(ISlotSceneProvider slotSceneProvider, IResponseProvider<SpinResponse> response)
    {   
        _response = response;
        // The node lookup waits until the first Show or Hide call, so the slot scene only has to
        // exist by then.
        _cats = new Lazy<ControlNode>(() => slotSceneProvider.SlotScene.FindById<ControlNode>("cheetah"));
    }

    public void Show()
    {
        _cats.Value.PostStateMachineEvent(_response.Current.FreeSpins.Count > 0 ? "single" : "double");
    }

    public void Hide()
    {
        _cats.Value.PostStateMachineEvent("default");
    }
}
