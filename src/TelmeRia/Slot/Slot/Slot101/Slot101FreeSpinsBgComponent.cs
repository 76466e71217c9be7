/*
 * Extends the free-spins background so that a "separators" node follows it: showing posts the
 * state event bg_1 to that node and hiding posts bg_0, each after the base has run. Initialize
 * must run first, since it looks the node up in the scene.
 */
using TelmeRia.Slot.SlotCommon;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot101
{
    internal class Slot101FreeSpinsBgComponent : AdditionalFreeSpinsBgComponent
    {
        private ControlNode _separators;

        public override void Initialize()
        {
            base.Initialize();

            _separators = _scene.FindById<ControlNode>("separators");
        }

        protected override void ShowFreeSpinsBg()
        {
            base.ShowFreeSpinsBg();

            _separators.PostStateMachineEvent("bg_1");
        }

        protected override void HideFreeSpinsBg()
        {
            base.HideFreeSpinsBg();

            _separators.PostStateMachineEvent("bg_0");
        }
    }
}
