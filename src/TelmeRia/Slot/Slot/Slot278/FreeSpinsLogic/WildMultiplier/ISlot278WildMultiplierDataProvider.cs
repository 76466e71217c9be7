/*
 * Declares a lookup of the wild multiplier for one reel id.
 */
namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.WildMultiplier
{
	public interface ISlot278WildMultiplierDataProvider
	{
		int GetMultiplier(int reelId);
	}
}
