/*
 * Declares the base reel settings: reel and line counts, engine indexes, mystery symbol ids,
 * engine start and stop timing, fake reel spin time, and a diagonal engine strip stored as nested
 * int lists.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot272.Config.Regular
{
	public interface ISlot272RegularConfig
	{
		int ReelCount { get; }
		int LineCount { get; }
		int AnimEngineIndex { get; }
		int AnticipationEngineIndex { get; }
		int MysterySymbolIconId { get; }
		int MysterySymbolFromServerId { get; }
		int SlotEngineStartIndex { get; }
		int SlotEngineStartDelay { get; }
		int SlotEngineStopDelay { get; }
		int SmartFakeReelsSpinTime { get; }
		List<List<int>> DiagonalEngineStrip { get; }
	}
}
