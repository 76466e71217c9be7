/*
 * Shows or hides the free-spins dimming layer. The wheel_darkness_fs node is found when the game
 * scene loads. Start and Recovery events post show to its state machine, and End posts hide. The
 * handlers rely on the scene having loaded, since _dimmed is set only there.
 */
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Slot.Components;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Migration;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot148.Scatter
{
    internal class Slot148DisplayWheelOfFortuneComponent : ListenerSlotComponent,
        IListener<Start>, IListener<Recovery>, IListener<End>
    {
        private const string Dimmed = "wheel_darkness_fs";

        private ControlNode _dimmed;

        public override void OnGameSceneLoaded(GameComponent scene)
        {
            base.OnGameSceneLoaded(scene);

            this._dimmed = scene.FindById<ControlNode>(Dimmed);
        }

        public void Handle(Start e) => SwitchPanelVisibility(true);
        public void Handle(Recovery e) => SwitchPanelVisibility(true);
        public void Handle(End e) => SwitchPanelVisibility(false);

        protected virtual void SwitchPanelVisibility(bool isDimmed) =>
            this._dimmed.PostStateMachineEvent(isDimmed ? "show" : "hide");
    }
}
