using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.SoundsComponents
{
    /// <summary>
    /// The anticipation sounds of a machine, one a reel column.
    /// </summary>
    public interface IAnticipationSounds
    {
        ISoundPlayerWrapper[] GetSounds();
    }
}
