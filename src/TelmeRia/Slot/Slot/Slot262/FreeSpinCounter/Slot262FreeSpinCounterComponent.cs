/*
 * Drives the free-spin counter node in the slot scene from free-spin messages: Start and Recovery
 * put it into the static state, UpdateCount writes the current count and posts the win state on a
 * retrigger, and End hides it. Initialize finds the counter and its text node, so it must run
 * before any message is handled.
 */
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;


namespace TelmeRia.Slot.Slot.Slot262.FreeSpinCounter;

internal class Slot262FreeSpinCounterComponent : ListenerSlotComponent,
    IListener<Start>,
    IListener<Recovery>,
    IListener<UpdateCount>,
    IListener<End>
{
    private readonly IResponseProvider<SpinResponse> _responseProvider;
    private readonly ISlotSceneProvider _slotSceneProvider;
    private readonly ISpinStopFooter _spinStopFooter;

    private AbstractNode _fsCounterNode;
    private AbstractTextRendererNode _fsCounterText;

    public Slot262FreeSpinCounterComponent(IResponseProvider<SpinResponse> responseProvider, ISlotSceneProvider slotSceneProvider, ISpinStopFooter spinStopFooter)
    {
        _responseProvider = responseProvider;
        _slotSceneProvider = slotSceneProvider;
        _spinStopFooter = spinStopFooter;
    }

    public override void Initialize()
    {
        base.Initialize();
        // Looked up once here and reused by every handler.
        _fsCounterNode = _slotSceneProvider.SlotScene.FindById<AbstractNode>("counter");
        _fsCounterText = _fsCounterNode.FindById<AbstractTextRendererNode>("amount");
    }

    public void Handle(Start message)
    {
        _fsCounterNode.PostStateMachineEvent("static");
    }

    public void Handle(Recovery message)
    {
        _fsCounterNode.PostStateMachineEvent("static");
    }

    public void Handle(UpdateCount message)
    {
        // Each count update turns off the footer's scatter mode, retrigger or not.
        _spinStopFooter.SetScatterMode(false);
        _fsCounterText.TextRenderer.Text = message.CurrentFreeSpins.ToCommaSeparatedString();

        // The text is updated on every message; only the state events depend on a retrigger.
        if (IsFreeSpinsRetrigger())
        {
            _fsCounterNode.PostStateMachineEvent("static");
            _fsCounterNode.PostStateMachineEvent("win");
        }
    }

    /// <summary>
    /// A retrigger needs a previous response with free spins and a current response with at least
    /// as many. Example: previous 3 and current 3 is a retrigger; previous 3 and current 2 is not;
    /// a null previous or a previous count of 0 is not.
    /// </summary>
    private bool IsFreeSpinsRetrigger() => _responseProvider.Previous is not null 
        && _responseProvider.Previous.FreeSpins.Count > 0 
        && _responseProvider.Current.FreeSpins.Count >= _responseProvider.Previous.FreeSpins.Count;

    /// <summary>
    /// Posts hide directly, without a static state first.
    /// </summary>
    public void Handle(End message) => _fsCounterNode.PostStateMachineEvent("hide");
}
