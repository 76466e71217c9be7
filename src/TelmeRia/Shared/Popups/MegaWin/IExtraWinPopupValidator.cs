/*
 * Answers whether a given ExtraWinType counts as a win for the popup.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Popups.MegaWin
{
    public interface IExtraWinPopupValidator
    {
        bool IsWin(ExtraWinType type);
    }
}
