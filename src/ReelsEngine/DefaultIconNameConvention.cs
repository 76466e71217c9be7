/*
 * Builds scene object names by appending the icon number to a static or animated prefix; for
 * example, prefixes "s" and "a" give "s3", "a3" and the sound name "s3_sound".
 */
namespace ReelsEngine
{
  public class DefaultIconNameConvention : IIconNameConvention
  {
    string staticPattern;
    string animatedPattern;

    public DefaultIconNameConvention(string staticPattern, string animatedPattern) {
      this.staticPattern = staticPattern;
      this.animatedPattern = animatedPattern;
    }

    #region IIconNameConvention implementation

    public string StaticIconPattern { get { return staticPattern; } }

    public string AnimatedIconPattern { get { return animatedPattern; } }

    public string GetName(int iconIndex, bool isAnimated)
    {
      if(isAnimated){
        return animatedPattern + iconIndex.ToString();
      }
      return staticPattern + iconIndex.ToString();
    }

    public string GetSoundName(int iconIndex)
    {
      // staticPattern becomes part of the format string, so any brace in it is read as format
      // syntax.
      return string.Format(staticPattern + "{0}_sound", iconIndex);
    }

    #endregion

  }
}
