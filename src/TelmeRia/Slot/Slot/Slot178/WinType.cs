/*
 * Two win kinds with implicit values: Active 0 and X2 1.
 */
namespace TelmeRia.Slot.Slot.Slot178
{
	internal enum WinType
	{
	    Active,
	    X2
	}
}
