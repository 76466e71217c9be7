/*
 * Describes an icon by index and length; a length above 1 marks it as long, and the defaults are
 * icon 0 with length 1.
 */
namespace ReelsEngine
{
  public class IconDescr
  {
    public IconDescr() : this(0)
    {
    }

    public IconDescr(int iconIndex, int length = 1)
    {
      IconIndex = iconIndex;
      Length = length;
    }

    public bool IsLong { get { return Length > 1; } }

    public int IconIndex { get; set; }

    public int Length { get; set; }
  }
}
