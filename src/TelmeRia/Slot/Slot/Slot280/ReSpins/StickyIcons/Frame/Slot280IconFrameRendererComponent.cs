/*
 * Ties the icon frame renderers to the game state machine. Once game initialisation has been
 * entered, the controller builds its frame renderers. As each spin request state is being entered,
 * every frame drawn so far is removed. Subscribe and Unsubscribe attach and detach the same two
 * handlers, so they should be called in pairs.
 */
#region Using Directives

using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Components;

#endregion

namespace TelmeRia.Slot.Slot.Slot280.ReSpins.StickyIcons.Frame;

internal class Slot280IconFrameRendererComponent : SlotComponent
{
    private readonly IGameStateMachine<SpinResponse> _stm;
    private readonly Slot280IconFrameRendererController _iconFrameRendererController;

    public Slot280IconFrameRendererComponent(
        IGameStateMachine<SpinResponse>       stm,
        Slot280IconFrameRendererController    iconFrameRendererController)
    {
        _stm = stm;
        _iconFrameRendererController = iconFrameRendererController;
    }

    public override void Subscribe()
    {
        base.Subscribe();

        _stm.GetInitGame().Entered     += CreateFrameRenderers;
        _stm.GetMakeRequest().Entering += RemoveIconFrames;
    }

    public override void Unsubscribe()
    {
        // Handlers are detached before the base class unsubscribes, which reverses the order used
        // in Subscribe.
        _stm.GetInitGame().Entered     -= CreateFrameRenderers;
        _stm.GetMakeRequest().Entering -= RemoveIconFrames;

        base.Unsubscribe();
    }

    private void CreateFrameRenderers()
    {
        _iconFrameRendererController.CreateFrameRenderers();
    }

    private void RemoveIconFrames()
    {
        _iconFrameRendererController.RemoveAllFrames();
    }
}
