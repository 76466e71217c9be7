/*
 * Runs the Slot112 progress mini-game once the progress panel reports a bonus. Run shows the
 * global overlay, sends PopupIsOpened, and picks the mini-game type from the spin's minigameId. It
 * then builds the mini-game popup, waits until ShowAsyncV3 on that popup completes, sends
 * PopupIsClosed and returns the progressive prize. The mini-game popup calls back into
 * ShowWinPopup to show the win, and that callback resets a won jackpot on the shared jackpot
 * panel. Navigating back on either popup cancels one cancellation source, which IsCancelled
 * exposes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Slot.Components.InnerJackpot;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Shared.Slot.Events;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot112.ProgressPanel
{
    /// <summary>
    /// Owns the mini-game popup and the win popup, and uses the inner jackpot panel both to read
    /// the jackpot for the chosen type and to reset it when it is won.
    /// </summary>
    internal class Slot112ProgressBonus : Components.ProgressPanel.ProgressBonus
    {
        private const string GoldScenePath = "slot/popups/progressbar/gold/scene.object";
        private const string SilverScenePath = "slot/popups/progressbar/silver/scene.object";
        private const string GoldJackpotWinPopupName = "win_gold";
        private const string SilverJackpotWinPopupName = "win_silver";
        private const string WinPopupName = "win";
        /// <summary>
        /// Passed to ShowGlobalOverlay and awaited before any popup event is sent.
        /// </summary>
        private const int ShowBonusPopupDelay = 500;

        /// <summary>
        /// Created once per instance and cancelled by a back navigation on either popup. A
        /// CancellationTokenSource cannot be un-cancelled, so IsCancelled stays true for the rest
        /// of this object's life.
        /// </summary>
        private readonly CancellationTokenSource _cancellationToken;
        private readonly InnerJackpotComponent _jackpotComponent;
        private readonly SlotPopupController _popupController;

        /// <summary>
        /// Set at the start of each Run and read afterwards by CreateMiniGamePopup and
        /// ShowWinPopup, so those two methods depend on Run having set it first.
        /// </summary>
        private Slot112ScatterMiniGameType _miniGameType;

        public bool IsCancelled => _cancellationToken.IsCancellationRequested;

        public Slot112ProgressBonus(IEventAggregator eventAggregator, InnerJackpotComponent jackpotComponent)
            : base(eventAggregator)
        {
            _jackpotComponent = jackpotComponent;
            _cancellationToken = new CancellationTokenSource();
            _popupController = new SlotPopupController(eventAggregator);
            // Registers minigame ids 14 and 15 as the ones this bonus handles.
            WithIds(new List<int>
            {
                14,
                15
            });
        }

        public override async Task<Components.ProgressPanel.ProgressBonusResult> Run(SpinResult spinResult)
        {
            await EventAggregator.ShowGlobalOverlay(ShowBonusPopupDelay);

            EventAggregator.SendMessage<SlotEvents.PopupIsOpened>();

            // minigameId 15 casts to type value 1, and any other id, 14 included, casts to 0. The
            // same integer indexes the jackpot panel in GetActualJackpot and ResetJackpot.
            _miniGameType = (Slot112ScatterMiniGameType)(spinResult.minigameId == 15 ? 1 : 0);

            var miniGamePopup = CreateMiniGamePopup(spinResult);
            await _popupController.ShowAsyncV3(miniGamePopup);

            EventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
            // A null MiniGameResult yields a prize of 0 rather than throwing.
            return new Components.ProgressPanel.ProgressBonusResult
            {
                ProgressivePrize = miniGamePopup.MiniGameResult?.ProgressivePrize ?? 0,
            };
        }

        private Slot112ScatterMinigamePopup CreateMiniGamePopup(SpinResult spinResult)
        {
            // Gold uses the gold scene, and every other type uses the silver scene.
            var scenePath = _miniGameType == Slot112ScatterMiniGameType.Gold ? GoldScenePath : SilverScenePath;

            // WithWinPopup hands ShowWinPopup to the mini-game popup, which calls it with the
            // jackpot flag and the win amount.
            var miniGamePopup = UiControlFactory
                .CreateAndInitialize<Slot112ScatterMinigamePopup>(scenePath)
                .WithWinPopup(ShowWinPopup);
            
            miniGamePopup.OnNavigatedBack += () =>
            {
                _cancellationToken.Cancel();
            };

            // The jackpot is configured first, then PostInitialize receives the mini-game
            // requestor and the spin result.
            miniGamePopup.ConfigurePopupComponents(_jackpotComponent.Panel.GetActualJackpot((int)_miniGameType));
            miniGamePopup.PostInitialize(MiniGameRequestor, spinResult);

            return miniGamePopup;
        }

        private Task ShowWinPopup(bool isJackpotWon, long winAmount)
        {
            // A won jackpot is reset on the panel for the current type index before the win popup
            // is built.
            if (isJackpotWon)
            {
                _jackpotComponent.Panel.ResetJackpot((int)_miniGameType);
            }

            string jackpotName;
            // Example: a jackpot won in Gold shows win_gold, one won in the other type shows
            // win_silver, and a win without a jackpot shows win whatever the type.
            if (isJackpotWon)
            {
                jackpotName = _miniGameType == Slot112ScatterMiniGameType.Gold
                    ? GoldJackpotWinPopupName
                    : SilverJackpotWinPopupName;
            }
            else
            {
                jackpotName = WinPopupName;
            }

            var popup = UiControlFactory.CreateAndInitialize<Slot112MiniGameWinPopup>(jackpotName);
            popup.OnNavigatedBack += () =>
            {
                _cancellationToken.Cancel();
            };
            popup.SetWin(winAmount);

            // The task from ShowAsyncV3 is returned as is, so the mini-game popup waits on the win
            // popup through it.
            return _popupController.ShowAsyncV3(popup);
        }
    }
}
