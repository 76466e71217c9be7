/*
 * Pays out a fallen icon whose prize is a jackpot. First the shared fly-to-footer animation runs.
 * Then the jackpot is found by the icon's prize type, and the matching entry on the jackpot panel
 * plays its win. Next a jackpot-won event carrying the icon's multiplier is sent, and the method
 * waits for that event's task. Finally the jackpot amount times the multiplier is added to the
 * running total win.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.Components.FallenIcons;
using TelmeRia.Shared.Slot.Components.Jackpot;
using TelmeRia.Shared.Slot.Events.Jackpot;
using TelmeRia.Shared.Slot.Footer;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot221.Jackpot;
using Monosyne;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons
{
    public class Slot245FallenIconJackpotPrizeProcessor : Slot245FallenIconPrizeProcessorBase
    {
        #region Fields

        private readonly IEventAggregator _eventAggregator;
        private readonly IJackpotDataProvider _dataProvider;
        private readonly IJackpotPanel<Slot221JackpotPanelItem> _jackpotPanel;

        #endregion

        #region Ctors

        public Slot245FallenIconJackpotPrizeProcessor ( IList<int> prizeTypes ,
            IFramePulse framePulse ,
            ISpinStopFooter footer ,
            ISlotSceneProvider sceneProvider ,
            IEventAggregator eventAggregator ,
            IJackpotDataProvider dataProvider ,
            IReelEngine reelEngine ,
            IFooterFreeSpinsTotalWinController totalWinController ,
            IJackpotPanel<Slot221JackpotPanelItem> jackpotPanel ) :
            base (prizeTypes, framePulse, footer, sceneProvider, reelEngine, totalWinController)
        {
            _eventAggregator = eventAggregator;
            _dataProvider = dataProvider;
            _jackpotPanel = jackpotPanel;
        }

        #endregion

        #region Methods

        protected override async Task ProcessAsync ( ISlot245FallenIcon icon, CancellationToken token )
        {
            await MoveToFooterAsync (icon, token);

            // The icon's PrizeType is passed directly as the jackpot id for this lookup.
            var item = _dataProvider.GetJackpotItemById (icon.PrizeType);
            await _jackpotPanel.GetItem (_ => _.JackpotId == item.Id).ShowWinAsync (token);
            token.ThrowIfCancellationRequested ( );

            var @event = new JackpotEvents.Won (item, icon.WinMultiplier);
            _eventAggregator.SendMessage (@event);
            // The payout waits until the Won message's task completes. The token is not passed to
            // that task, so cancellation is checked only after it finishes.
            await @event.Task;
            token.ThrowIfCancellationRequested ( );

            // For example, a jackpot amount of 5000 with multiplier 3 adds 15000 to the total.
            await SetTotalWinAsync (item.WinAmount * icon.WinMultiplier, token);
        }

        #endregion
    }
}
