/*
 * Holds everything needed to switch one mode: its ID, engines, scene nodes, state names, and two
 * more animation state names. Slot280SlotSwitcher reads these to build one activation controller
 * for each info.
 */
using TelmeRia.Core;
using TelmeRia.Shared.Slot.MultiEngine.SlotSwitch;

using Monosyne.Scene.V3;

using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot280.SlotSwitcher
{
    internal class Slot280SlotActivationInfo : SlotActivationInfo
    {
        public string AnimActiveState { get; }

        public string AnimInactiveState { get; }

        public Slot280SlotActivationInfo(int modeId, IReadOnlyList<ReelEngine> engines, IReadOnlyList<AbstractNode> scenes, string activeState, string inactiveState, string animActiveState, string animInactiveState) : base(modeId, engines, scenes, activeState, inactiveState)
        {
            AnimActiveState = animActiveState;
            AnimInactiveState = animInactiveState;
        }
    }
}
