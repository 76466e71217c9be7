namespace Slots.Common.StagesBase
{
    /// <summary>
    /// The music of a stage or a screen.
    /// </summary>
    public interface IBackgroundSound
    {
        void PlayMusic();

        void StopMusic();
    }
}
