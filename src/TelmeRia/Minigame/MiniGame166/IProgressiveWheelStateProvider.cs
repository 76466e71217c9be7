/*
 * Supplies display data for a wheel by sector index: state names, win and sparkle states, raw and
 * formatted values, and whether a sector changed. TrySetChangedWheelsData takes a WheelItem and
 * reports the outcome as a bool.
 */
using ZALVETIA.SlotUIEssentials.UI.Applicance;
using Monosyne.Scene.Common;
using Slots.Common.Machines;

namespace TelmeRia.Minigame.MiniGame166
{
	internal interface IProgressiveWheelStateProvider
	{
		string GetState(int sectorIndex);

		string GetWinState(int sectorIndex);

		string GetSparkleState(int sectorIndex);

		double GetValue(int sectorIndex);

		string GetFormatedValue(int sectorIndex);

		bool TrySetChangedWheelsData(WheelItem relevantWheel);

		bool IsSectorChanged(int sectorIndex);
	}
}
