using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot124
{
    /// <summary>
    /// Plays the nudging sound while nudged reels move (the "nudging_sound" node of the sound
    /// scene, as in Slot175); every call does nothing when the scene has no such sound.
    /// </summary>
    public class Slot124FreezeComponent : ISlotActionsHelper
    {
        private ISoundPlayerWrapper _nudgingSound;

        public void Initialize(GameComponent gameScene, GameComponent soundScene)
        {
            _nudgingSound = soundScene.FindById<GameComponent>("nudging_sound").ToSoundWrapper();
        }

        public void Deinitialize()
        {
            _nudgingSound?.Stop();
            _nudgingSound = null;
        }

        public Task ExecuteActionsBeforeReelsMovingAsync(IEnumerable<int> reels)
        {
            _nudgingSound?.Play();
            return Task.CompletedTask;
        }

        public Task ExecuteActionsAfterReelsMovingAsync(IEnumerable<int> reels)
        {
            _nudgingSound?.Stop();
            return Task.CompletedTask;
        }
    }
}
