/*
 * Maps an icon index to asset names for static or animated icons, and to a sound name.
 */
namespace ReelsEngine
{
    public interface IIconNameConvention
    {
        string StaticIconPattern { get; }
        string AnimatedIconPattern { get; }

        string GetName(int iconIndex, bool isAnimated);
        string GetSoundName(int iconIndex);
    }
}
