// Stand-in for the engine's Monosyne.Audio.SoundResource: a loaded sound. There is no sound data here, so it holds
// nothing to free.
namespace Monosyne.Audio
{
    public class SoundResource : Disposable
    {
        protected override void OnDispose()
        {
        }
    }
}
