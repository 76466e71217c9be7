/*
 * Carries the named jackpot whose win the jackpot popup controller turns into a scene state.
 */
using TelmeRia.Shared.Slot.Components.Jackpot;

namespace TelmeRia.Slot.Slot.Slot286.Popups.Jackpot
{
	public class Slot286JackpotDto
	{
		public NamedJackpot JackpotMode { get; }

		public Slot286JackpotDto(NamedJackpot jackpotMode)
		{
			JackpotMode = jackpotMode;
		}
	}
}
