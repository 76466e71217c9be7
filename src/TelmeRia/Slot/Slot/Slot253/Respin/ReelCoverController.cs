/*
 * Switches the "reel_cover" scene node on and off with state machine events, returning interval
 * actions that wait for each transition so callers can sequence them.
 */
using TelmeRia.Slot.Scene;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using System;

namespace TelmeRia.Slot.Slot.Slot253.Respin;

public class ReelCoverController : IReelCoverController
{
    private readonly Lazy<ControlNode> _cover;

    public ReelCoverController(ISlotSceneProvider slotSceneProvider)
    {
        // Resolved lazily on the first Show or Hide.
        _cover = new Lazy<ControlNode>(() => slotSceneProvider.SlotScene.FindById<ControlNode>("reel_cover"));
    }

    public AbstractIntervalAction Show()
    {
        return _cover.Value.PostStateMachineEventAndWait("on");
    }

    public AbstractIntervalAction Hide()
    {
        return _cover.Value.PostStateMachineEventAndWait("off");
    }
}
