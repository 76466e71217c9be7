/*
 * Immutable description of one slot mode: its id, the reel engines and scene nodes that belong to
 * it, and the names of the states to apply when the mode becomes active or inactive. The lists are
 * stored as given.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using Monosyne.Scene.V3;
using TelmeRia.Slot;
using TelmeRia.Core.Common;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.SlotSwitch;
using ComponentInfo = Monosyne.Scene.Common.ComponentInfo;

namespace TelmeRia.Shared.Slot.MultiEngine.SlotSwitch
{
    public class SlotActivationInfo
    {
        public int ModeId { get; }
        public IReadOnlyList<ReelEngine> Engines { get; }
        public IReadOnlyList<AbstractNode> Scenes { get; }
        public string ActiveState { get; }
        public string InactiveState { get; }

        public SlotActivationInfo(int modeId, IReadOnlyList<ReelEngine> engines, IReadOnlyList<AbstractNode> scenes, string activeState, string inactiveState)
        {
            ModeId = modeId;
            Engines = engines;
            Scenes = scenes;
            ActiveState = activeState;
            InactiveState = inactiveState;
        }
    }
}
