/*
 * Declares enable and disable interval actions for the background plus a synchronous restore.
 */
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot275.FreeSpins
{
	public interface IAnimatedBackgroundController
	{
		AbstractIntervalAction GetEnableAction();
		AbstractIntervalAction GetDisableAction();
		void Restore();
	}
}
