/*
 * Declares the mega symbol settings: the game stage, an icon id range, random ranges for spin
 * duration and for spin and stop delays, a preload count, a time scale, an int-to-int map named
 * for size and probability, and scene holder names.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot272.Config.MegaSymbol
{
	public interface ISlot272MegaSymbolConfig
	{
		int MegaSymbolGameStage { get; }
		Range MegaSymbolIconRange { get; }
		Range RandomMegaSymbolSpinDuration { get; }
		Range RandomMegaSymbolSpinDelay { get; }
		Range RandomMegaSymbolStopDelay { get; }
		int MegaSymbolPreloadedCount { get; }
		int DelayAfterMultiplierShow { get; }
		float TimeScaleDepth { get; }
		IReadOnlyDictionary<int, int> MegaSymbolSizeAndProbability { get; }
		string MegaSymbolSpinHolderName { get; }
		string MegaSymbolStopHolderName { get; }
		string MegaSymbolWinHolderName { get; }
		string MegaSymbolBgName { get; }
	}
}
