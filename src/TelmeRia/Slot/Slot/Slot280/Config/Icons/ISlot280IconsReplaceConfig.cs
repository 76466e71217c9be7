/*
 * Declares a pair of int ids, From and To, for icon replacement.
 */
namespace TelmeRia.Slot.Slot.Slot280.Config.Icons
{
	public interface ISlot280IconsReplaceConfig
	{
		int From { get; }
		int To { get; }
	}
}
