/*
 * Disposable tooltips for star converter chest points. A tooltip is filled from a ChestInfoOption,
 * shown by index among countOfChests at Up or Down, or all are hidden.
 */
using System;
using Slots.Common.API.Model.Collectibles;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter.ProgressBar
{
    public interface IAlbumStarConverterProgressBarTooltipUiControl : IDisposable
    {
        void SetChestPointTooltipInfo(ChestInfoOption chestData);
        void ShowChestPointTooltip(int index, int countOfChests, ChestPointTooltipPosition position);
        void HideAllChestPointTooltips();
    }
}
