/*
 * Supplies sound player wrappers for reel stop, spin start, win and reel acceleration, plus
 * anticipator sounds chosen by reel and anticipator number.
 */
#region
using Monosyne.Assets;
using Monosyne.Assets.Providers;
using Monosyne.Events;
using Monosyne.Scene;
using ReelsEngine.V2ToV3Migration;
#endregion

namespace TelmeRia.Core.Sounds
{
    public interface IReelSoundModel
    {
        ISoundPlayerWrapper GetStopReelSound();
        ISoundPlayerWrapper GetStartSpinSound();
        ISoundPlayerWrapper GetWinSound();
        ISoundPlayerWrapper GetAnticipatorSound(int reel, int anticipator);
        ISoundPlayerWrapper GetReelAccelerationSound();
    }
}
