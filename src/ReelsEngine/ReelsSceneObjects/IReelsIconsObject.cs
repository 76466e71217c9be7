/*
 * IconsInfo pairs a game component with a position and an id. The interface exposes a settable
 * list of these, a comparer for draw order and a game component.
 */
namespace ReelsEngine.ReelsSceneObjects
{
  using System.Collections.Generic;
  using Monosyne;
  using Monosyne.Components;

  public struct IconsInfo
  {
    public GameComponent Icon;
    public Vector2D Position;
    public int Id;
  }

  public interface IReelsIconsObject
  {
    List<IconsInfo> DrawableIcons { get; set; }
    IComparer<IconsInfo> IconDrawOrderComparer { get; set; }
    GameComponent GameComponent { get; }
  }
}
