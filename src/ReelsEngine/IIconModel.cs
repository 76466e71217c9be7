/*
 * Gives the icon count per reel, and for each icon index a static or animated component and a
 * sound wrapper.
 */
namespace ReelsEngine
{
  using Monosyne.Components;
  using ReelsEngine.V2ToV3Migration;

  public interface IIconModel
  {
    int IconCount(int reelIndex);

    GameComponent Icon(int iconIndex, bool animated = true, int reelIndex = 0);

    ISoundPlayerWrapper GetIconSound(int iconIndex);
  }
}
