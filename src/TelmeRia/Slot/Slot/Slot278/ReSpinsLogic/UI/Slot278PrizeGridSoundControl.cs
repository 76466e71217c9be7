/*
 * Plays prize-grid sounds by posting state machine events to one sound node.
 */
namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.UI
{
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;
using Monosyne.Scene.V3;
using Monosyne.Ext;

    [SlotResource("slot/prize_grid/prizegrid_sounds.object")]
    public class Slot278PrizeGridSoundControl : UiControl
    {
        private ControlNode _sound;
        public Slot278PrizeGridSoundControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            _sound = (ControlNode)_sceneObject;
        }

        public void PlayWinSound()
        {
            // Posts "stop_sound" first so each new sound replaces whatever was playing.
            StopSound();
            _sound.PostStateMachineEvent("sound_win");
        }

        public void PlayLandingSound()
        {
            StopSound();
            _sound.PostStateMachineEvent("sound_land");
        }

        private void StopSound()
        {
            _sound.PostStateMachineEvent("stop_sound");
        }
    }
}
