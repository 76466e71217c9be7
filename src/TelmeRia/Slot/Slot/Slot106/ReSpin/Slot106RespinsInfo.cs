/*
 * Shows and hides the respin feature info panel through state machine events.
 */
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot106.ReSpin
{
    class Slot106RespinsInfo
    {
        private readonly ControlNode _info;

        public Slot106RespinsInfo(GameComponent scene)
        {
            _info = scene.FindById<ControlNode>("respin_feature");
        }

        public void Show(int respin)
        {
            // A respin count above 1 posts respin_1; a count of 1 or less posts respin_2_idle.
            _info.PostStateMachineEvent(respin > 1 ? "respin_1" : "respin_2_idle");
        }

        public void Hide(bool skipped)
        {
            // skipped true posts hide_1, otherwise hide_2.
            _info.PostStateMachineEvent(skipped ? "hide_1" : "hide_2");
        }
    }
}
