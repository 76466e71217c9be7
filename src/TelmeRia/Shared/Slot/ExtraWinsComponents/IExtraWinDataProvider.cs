/*
 * Reports which ExtraWinType applies, through a parameterless method.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Slot.ExtraWinsComponents
{
	public interface IExtraWinDataProvider
	{
		ExtraWinType GetWinType();
	}
}
