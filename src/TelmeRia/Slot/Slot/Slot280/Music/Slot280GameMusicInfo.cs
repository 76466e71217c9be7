/*
 * Pairs a game mode with the scene node id of its music. Sound and SoundWrapper start null and are
 * filled in by the music configuration when InitGame is first entered.
 */
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot280.Music
{
    internal class Slot280GameMusicInfo
    {
        public Slot280GameMode Mode { get; }
        public string SoundName { get; }
        public SoundPlayerNode Sound { get; set; }
        public ISoundPlayerWrapper SoundWrapper { get; set; }
        
        public Slot280GameMusicInfo(Slot280GameMode mode, string soundName)
        {
            Mode = mode;
            SoundName = soundName;
        }
    }
}
