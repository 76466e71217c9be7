using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UserInterface
{
    /// <summary>
    /// Used when a stage should play no background music; both calls do nothing.
    /// </summary>
    public class EmptyBackgroundSound : IBackgroundSound
    {
        public void PlayMusic()
        {
            // No music by default
        }

        public void StopMusic()
        {
            // No music by default
        }
    }
}
