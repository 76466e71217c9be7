/*
 * Disposable controller that takes a read-only collection of machine ids through Initialize and
 * refreshes its stickers on UpdateStickers.
 */
using System;
using System.Collections.Generic;

namespace ZALVETIA.Common.UI.UserInterface.Jackpot
{
    public interface IJackpotStickerIconsController : IDisposable
    {
        void Initialize(IReadOnlyCollection<int> machineIds);

        void UpdateStickers();
    }
}
