/*
 * Holds a game sub-type id, given at construction and settable later.
 */
namespace TelmeRia.Slot.ReplaceWithCommonClasses
{
	public class GameInfo
 {
  public GameInfo(
   int gameSubTypeId)
  {
   this.gameSubTypeId = gameSubTypeId;
  }

  public int gameSubTypeId { get; set; }
 }
}
