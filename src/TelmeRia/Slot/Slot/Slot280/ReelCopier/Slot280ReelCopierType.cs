/*
 * Enumerates the kinds of reel copier, each named after a copy between base game, free spins,
 * giant reel and respin modes; four of them are respin copiers tagged by short prefixes.
 */
namespace TelmeRia.Slot.Slot.Slot280.ReelCopier
{
	internal enum Slot280ReelCopierType
	{
		/// <summary>
		/// The values are implicit and start at zero in declaration order, so reordering members
		/// changes their numbers.
		/// </summary>
		Slot280BaseGameToFreeSpinsReelCopier,
		Slot280FreeSpinsToBaseGameReelCopier,
		Slot280BaseGameToGiantReelFreeSpinsReelCopier,
		Slot280GiantReelFreeSpinsToBaseGameReelCopier,
		Slot280ReSpinsToBaseGameReelCopier,
		Slot280ReSpinsToFreeSpinsReelCopier,
		Slot280GiantReelFreeSpinsToGiantReelReSpinsReelCopier,
		Slot280GiantReelReSpinsToGiantReelFreeSpinsReelCopier,
		Slot280WHReSpinsReelCopier,
		Slot280PFTDReSpinsReelCopier,
		Slot280AMReSpinsReelCopier,
		Slot280VFReSpinsReelCopier,
	}
}
