/*
 * Creates one SlotActivationController for each supplied mode description when Initialize runs,
 * passing its mode id, scenes, engines and active/inactive states, and adds it to the inherited
 * ActivationControllers list.
 */
using TelmeRia.Shared.Slot.MultiEngine.SlotSwitch;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot253.SlotSwitcher;

public class Slot253SlotSwitcher : SlotSwitcherBase
{
    private readonly IList<SlotActivationInfo> _modeInfos;

    public Slot253SlotSwitcher(IList<SlotActivationInfo> modeInfos)
    {
        _modeInfos = modeInfos;
    }
    
    public override void Initialize()
    {
        foreach (var mi in _modeInfos)
        {
            var controller = new SlotActivationController(mi.ModeId, mi.Scenes, mi.Engines, mi.ActiveState,
                mi.InactiveState);
            ActivationControllers.Add(controller);
        }
    }
}
