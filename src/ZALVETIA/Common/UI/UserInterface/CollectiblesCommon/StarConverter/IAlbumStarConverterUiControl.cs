/*
 * Disposable star converter control. It has a write-only convert price and minimum stars, a
 * ConvertClicked event, button enabling, a sound switch, an animation and two tooltips.
 */
using System;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter
{
    public interface IAlbumStarConverterUiControl : IDisposable
    {
        event Action ConvertClicked;
        int ConvertPrice { set; }
        int MinStarsAmount { set; }
        void StarConverterAnimation();
        void UpdateSoundState(bool play);
        void ShowMinStarsTooltip();
        void UpdateConvertButtonState(bool isEnabled);
        void ShowTimerTooltip();
    }
}
