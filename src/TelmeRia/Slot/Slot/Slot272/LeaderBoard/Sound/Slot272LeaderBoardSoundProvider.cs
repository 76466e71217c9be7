/*
 * Gives leaderboard code one method that plays a sound node looked up in the slot's sound scene,
 * deferring the lookup until the first play.
 */
using System;
using TelmeRia.Slot.Scene;
using TelmeRia.Shared;
using Monosyne.Scene.V3;
using Slots.Common.Utils.Machines;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard.Sound
{
    class Slot272LeaderBoardSoundProvider
    {
        readonly Lazy<SoundPlayerNode> _categoryPopupCloseSound;

        public Slot272LeaderBoardSoundProvider(ISlotSceneProvider slotSceneProvider)
        {
            // Lazy delays FindById until the first PlayCategoryPopupCloseSound call and then
            // reuses the node it found.
            _categoryPopupCloseSound = new Lazy<SoundPlayerNode>
            (
                () => UtilsV3.GetSound(slotSceneProvider.SoundScene.FindById<AbstractNode>("slayer_appears"))
            );
        }

        public void PlayCategoryPopupCloseSound()
        {
            Utils.PlaySound(_categoryPopupCloseSound.Value);
        }
    }
}
