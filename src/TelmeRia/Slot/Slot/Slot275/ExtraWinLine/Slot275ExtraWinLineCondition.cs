/*
 * True when line index 0 pays a positive amount, when the response is a scatter, or when any
 * out-of-line icon is on the reels. The previous response is not used.
 */
using System.Linq;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot275.Config;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot275.ExtraWinLine
{
	public class Slot275ExtraWinLineCondition<TResponse> : IResponseCondition<TResponse> where TResponse : SpinResponse
	{
		private readonly Slot275IconsConfig _config;

		public Slot275ExtraWinLineCondition(Slot275IconsConfig config)
		{
			_config = config;
		}

		public bool IsSatisfied(TResponse current, TResponse previous)
		{
			return current.WinLines.Any(x => x.LineIndex == 0 && x.WinAmount > 0)
			       || current.IsScatter
			       || !current.FindIcons(_config.OutOfLineIconId).IsNullOrEmpty();
		}
	}
}
