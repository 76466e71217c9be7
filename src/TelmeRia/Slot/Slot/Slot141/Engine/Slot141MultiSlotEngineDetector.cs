/*
 * Decides whether an engine is active from two successive spin responses: active while mode 1 free
 * spins run, except on the spin where free spins begin, and still active on the spin where mode 1
 * free spins end.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;

namespace TelmeRia.Slot.Slot.Slot141.Engine
{
	/// <summary>
	/// Represents a default class to determine if engine is active for Slot141
	/// </summary>
	public class Slot141MultiSlotEngineDetector : IActivityEngineDetector
	{
		protected bool IsActive(SpinResponse current)
		{
			return current.FreeSpins.Count > 0 && current.freeSpinModeId == 1;
		}

		protected bool IsFreeSpinsStart(SpinResponse current, SpinResponse previous)
		{
			return current.FreeSpins.Count > 0 && previous.FreeSpins.Count == 0;
		}

		protected bool IsFreeSpinsEnd(SpinResponse current, SpinResponse previous)
		{
			return current.FreeSpins.Count == 0 && previous.FreeSpins.Count > 0 && previous.freeSpinModeId == 1;
		}

		public virtual bool IsActive(List<List<int>> viewReels, SpinResponse current, SpinResponse previous)
		{
			// With no previous response, only the current free spin count and mode are checked.
			if (previous == null)
				return IsActive(current);
			return !IsFreeSpinsStart(current, previous) && (IsFreeSpinsEnd(current, previous) || IsActive(current));
		}
	}
}
