/*
 * Four sector types with implicit values: Major 0, Minor 1, Grand 2, Mega 3.
 */
namespace TelmeRia.Slot.Slot.Slot184.WheelOfFortune
{
	public enum Slot184WheelOfFortuneSectorType
	{
		Major,
		Minor,
		Grand,
		Mega
	}
}
