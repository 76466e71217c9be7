/*
 * Plays the sound found under the "icon_13_nudge" scene object while reels move. Initialize wraps
 * that object's first child, the before-moving hook starts the sound and the after-moving hook
 * stops it. When the object is missing, _sound stays null and both hooks only return a completed
 * task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot124;
using Monosyne.Components;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot218
{
    public class Slot218SlotActionsHelper : ISlotActionsHelper
    {
        private ISoundPlayerWrapper _sound;

        public void Initialize(GameComponent gameScene, GameComponent soundScene)
        {
            var soundScene1 = soundScene.FindById("icon_13_nudge");
            if (soundScene1 != null)
            {
                _sound = soundScene1.GetChildren()[0].ToSoundWrapper();
            }
        }

        public void Deinitialize()
        {
        }

        public Task ExecuteActionsBeforeReelsMovingAsync(IEnumerable<int> reels)
        {
            _sound?.Play();
            return Task.CompletedTask;
        }

        public Task ExecuteActionsAfterReelsMovingAsync(IEnumerable<int> reels)
        {
            _sound?.Stop();
            return Task.CompletedTask;
        }
    }
}
