/*
 * True only when some win line contains the wild icon, the response is not a scatter, and
 * TotalFreeSpins is positive. Each win-line position is resolved to an icon id through
 * GetIconByPosition.
 */
using System.Linq;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot275.Config;

namespace TelmeRia.Slot.Slot.Slot275.ExtraWinLine
{
	public class Slot275WildWinLineCondition<TResponse> : IResponseCondition<TResponse> where TResponse : SpinResponse
	{
		private readonly Slot275IconsConfig _config;

		public Slot275WildWinLineCondition(Slot275IconsConfig config)
		{
			_config = config;
		}

		public bool IsSatisfied(TResponse current, TResponse previous)
		{
			return current.WinLines.Any(x => x.IconsIndexes.Any(y => current.GetIconByPosition(y) == _config.WildIconId))
			       && !current.IsScatter
			       && current.TotalFreeSpins > 0;
		}
	}
}
