/*
 * Switches a free-spins background between two states by posting state-machine events to one scene
 * node, reusing the inherited show and hide hooks.
 */
using TelmeRia.Slot.SlotCommon;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot122
{
    using SlotCommon;

    internal class Slot122ColossalReelFreeSpinsBgComponent : AdditionalFreeSpinsBgComponent
    {
        /// <summary>
        /// Event names posted to the background node's state machine: ordinary spins go back to
        /// "default" and free spins post "show".
        /// </summary>
        private const string OrdinarySpinsState = "default";
        private const string FreeSpinsState = "show";

        public override void Initialize()
        {
            base.Initialize();
            // The base setup runs first, then the background node is replaced by "fs_bg_1".
            _bg = _scene.BfSearch("fs_bg_1");
        }

        protected override void ShowFreeSpinsBg()
        {
            _bg.PostStateMachineEvent(FreeSpinsState);
        }

        protected override void HideFreeSpinsBg()
        {
            _bg.PostStateMachineEvent(OrdinarySpinsState);
        }
    }
}
