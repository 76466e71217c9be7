/*
 * UI for sticky icons addressed by position: prepares positions, sets values, verifies prizes
 * asynchronously with cancellation, and produces separate, fly, win and sound actions.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot253.Sticky
{
    public interface IStickyUiControl
    {
        void Initialize();
        void PrepareStickyIcons(IList<int> positions);
        /// <summary>
        /// Position and value place an icon; the animated and doubled flags select how it is shown.
        /// </summary>
        void SetStickyIcon(int position, double value, bool animated, bool doubled);
        
        /// <summary>
        /// Awaitable and cancellable through the token, over a list of separate icon infos.
        /// </summary>
        Task VerifyIconPrizeAsync(IList<SeparateIconInfo> icons, CancellationToken token);
        
        AbstractIntervalAction GetSeparateAction(IList<SeparateIconInfo> icons);
        AbstractIntervalAction GetFlyAction(int position, double value);
        AbstractIntervalAction GetWinAction(int position);
        AbstractIntervalAction GetWinSound();
        
        void PlayLandingSound();
        void ResetAll();
    }
}
