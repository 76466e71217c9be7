/*
 * Drives a ReSpinsMode3 re-spin session from its start, through each spin, back to the base game.
 * BeginAsync and RecoveryAsync both switch reels and footer into re-spin mode, show the counter,
 * pre-stick icons, send Start, and activate and synchronize lock-it-link. Each spin calls
 * PreProcessAsync then ProcessAsync, while RetriggerAsync only refreshes the counter. EndAsync
 * shows the final win and undoes the session setup. Modes and counts come from the current spin
 * response, except in recovery, which reads the start-game response.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.RespinsSlot.End.Controllers;
using TelmeRia.Shared.Slot.RespinsSlot.Start.Controllers;
using TelmeRia.Slot.Events.RespinEvents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.Slot.Slot280.Config.Respin;
using TelmeRia.Slot.Slot.Slot280.Jackpot;
using TelmeRia.Slot.Slot.Slot280.Music;
using TelmeRia.Slot.Slot.Slot280.ReelCopier;
using TelmeRia.Slot.Slot.Slot280.ReSpins;
using TelmeRia.Slot.Slot.Slot280.ReSpins.Controller;
using TelmeRia.Slot.Slot.Slot280.ReSpins.StickyIcons.Sticky;
using TelmeRia.Slot.Slot.Slot280.SelectGame;
using TelmeRia.Slot.Slot.Slot280.Slots.AllMine.LockItLink;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Slot.Slot272.Footer;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using Monosyne;
using Slots.Common;
using Slots.Common.Helpers;
using XLog;

namespace TelmeRia.Slot.Slot.Slot280.Slots.AllMine.ReSpins
{
    internal class Slot280AMReSpinsController : Slot280ReSpinsControllerBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(Slot280AMReSpinsController));
        
        private readonly ISlot280RespinConfig _respinConfig;
        private readonly IRespinCounterPanel _counterPanel;
        private readonly ISlot280LockItLinkActivator _lockItLinkActivator;
        private readonly Slot280StickyIconRendererController _stickyController;
        private readonly IReSpinsStartController _startPopupController;

        public Slot280AMReSpinsController(IFramePulse framePulse, ISpinStopFooter footer, 
            ISlot272TotalWinAnimator totalWinAnimator, Slot280ReelCopier reelCopier, 
            IEventAggregator eventAggregator, ISlot280SlotSwitcherController switcher, 
            Slot280BaseGameModeHolder baseGameModeHolder, Slot280FreeSpinsModeHolder freeSpinsModeHolder, 
            Slot280ReSpinsModeHolder reSpinsModeHolder, 
            Slot280SelectGameController selectGameController, IResponseProvider<SpinResponse> responseProvider, 
            IStartGameResponseProvider startGameResponseProvider, IReSpinsEndController endPopupController, 
            Slot280ReSpinsActionProvider actionProvider, Slot280JackpotController jackpotController, 
            Slot280GameMusicController musicController, ISlotStateProvider slotStateProvider,
            ISlot280RespinConfig respinConfig, IRespinCounterPanel counterPanel, 
            ISlot280LockItLinkActivator lockItLinkActivator, Slot280StickyIconRendererController stickyController,
            IReSpinsStartController startPopupController) 
            : base(framePulse, footer, totalWinAnimator, reelCopier, eventAggregator, switcher, 
                baseGameModeHolder, freeSpinsModeHolder, reSpinsModeHolder, selectGameController, responseProvider, 
                startGameResponseProvider, endPopupController, actionProvider, jackpotController, musicController, 
                slotStateProvider)
        {
            _respinConfig = respinConfig;
            _counterPanel = counterPanel;
            _lockItLinkActivator = lockItLinkActivator;
            _stickyController = stickyController;
            _startPopupController = startPopupController;
        }

        /// <summary>
        /// Only ReSpinsMode3 is reported as a re-spin mode handled by this controller.
        /// </summary>
        protected override IEnumerable<Slot280GameMode> GetRespinModes()
        {
            yield return Slot280GameMode.ReSpinsMode3;
        }

        public override async Task BeginAsync(CancellationToken token)
        {
            var response = _responseProvider.Current;

            var bgMode = _baseGameModeHolder.GetModeFromServerResponse(response);
            var rsMode = _reSpinsModeHolder.GetModeFromServerResponse(response);
            // The index from the game zone win feature is passed to CopyReels; recovery passes -1
            // instead because no such index is read there.
            var slotIndex = response.GetGameZoneWinIndexFeature().Index;
            
            Log.Info($"BeginReSpinsAsync: bgMode={bgMode}, rsMode={rsMode}, slotIndex={slotIndex}");
            
            // Cancellation is checked before any scene or footer change, so a cancelled token
            // leaves the base game untouched.
            token.ThrowIfCancellationRequested();

            _stickyController.PreStickIcons(rsMode);
            
            _selectGameController.SetSelectGameButtonVisible(false);
            _reelCopier.CopyReels(bgMode, rsMode, slotIndex);
            _footer.ResetWin();
            
            _musicController.StopAllMusicWithFade();
            // The mode switch and the start popup are awaited in turn, so the footer, counter and
            // music change only after the popup completes.
            await _switcher.ActivateReSpinsAsync(rsMode, token);
            
            await _startPopupController.ShowPopupAsync(token).WithCancellation(token);
            
            _footer.ToBusySpin();
            _footer.SetReSpinMode(true);      
            
            _counterPanel.Show(response.ReSpinCount);
            
            _musicController.PlayReSpinsMusic();

            // The Start message is sent without awaiting, so lock-it-link activation proceeds at
            // once.
            _eventAggregator.SendMessageAsync(new Start {
                WinAmount = response.CollapsingWinAmount,
            });

            // Activate comes before RecoveryAsync so the state controller is already active when
            // synchronization runs.
            _lockItLinkActivator.Activate();
            await _lockItLinkActivator.RecoveryAsync();
        }

        /// <summary>
        /// Restores a session without the start popup: modes come from the start-game response, the
        /// switch is synchronous, and lock-it-link is activated before the switch rather than at
        /// the end.
        /// </summary>
        public override Task RecoveryAsync(CancellationToken token)
        {
            var response = _startGameResponseProvider.Response.SpinResponse;
            var bgMode = _baseGameModeHolder.GetModeFromServerResponse(response);
            var rsMode = _reSpinsModeHolder.GetModeFromServerResponse(response);
            
            Log.Info($"RecoveryReSpinsAsync: rsMode={rsMode}");
            
            token.ThrowIfCancellationRequested();              

            _footer.ToBusySpin();
            _footer.SetReSpinMode(true);
            
            _lockItLinkActivator.Activate();
            
            _switcher.ActivateReSpins(rsMode);
            _reelCopier.CopyReels(bgMode, rsMode, -1);

            _counterPanel.Show(response.ReSpinCount);
            
            _stickyController.PreStickIcons(rsMode);
            
            _selectGameController.SetSelectGameButtonVisible(false);
            _musicController.PlayReSpinsMusic();
            
            _eventAggregator.SendMessageAsync(new Start() {
                WinAmount = response.CollapsingWinAmount,
            });

            return _lockItLinkActivator.RecoveryAsync();
        }

        public override Task PreProcessAsync(CancellationToken token)
        {      
            // The counter is lowered by one before the spin starts, e.g. a current ReSpinCount of
            // 3 shows 2 while the reels spin.
            _counterPanel.ManualUpdate(_responseProvider.Current.ReSpinCount - 1);
            
            return _actionProvider.SpinAsync(token);
        }

        public override async Task ProcessAsync(CancellationToken token)
        {
            // The Update message is sent only after the reels have stopped, carrying the current
            // response's WinAmount.
            await _actionProvider.StopAsync(token).WithCancellation(token);

            _eventAggregator.SendMessageAsync(new Update(_responseProvider.Current.WinAmount));
        }

        public override Task RetriggerAsync(CancellationToken token)
        {
            // Shows the response count without the decrement used before a spin, e.g. a count of 3
            // stays 3.
            _counterPanel.ManualUpdate(_responseProvider.Current.ReSpinCount);

            return Task.CompletedTask;
        }

        public override async Task EndAsync(CancellationToken token)
        {
            SpinResponse response = _responseProvider.Current;
            Slot280GameMode bgMode = _baseGameModeHolder.GetModeFromServerResponse(response);
            
            _footer.SetReSpinMode(false);
            _musicController.StopAllMusicWithFade();            
            
            // A positive CollapsingWinAmount, such as one written by the in-game bonus start
            // component, is used as is; otherwise the rewards of all lock-it-link items are
            // summed, e.g. 0 with rewards 50 and 25 gives 75.
            long winAmount = response.CollapsingWinAmount > 0 
                ? response.CollapsingWinAmount
                : (long)response.GetLockItLink().Sum(x => x.reward);

            await _endPopupController.ShowPopupAsync(winAmount,token).WithCancellation(token);

            _totalWinAnimator.UpdateTotalWin(winAmount);
            // The total win box is updated first, and the Win message goes out only after
            // RespinWinboxUpdateDelay has elapsed on the frame pulse.
            await GameTimer.Wait(_respinConfig.RespinWinboxUpdateDelay, _framePulse, token)
                .WithCancellation(token);
            
            _eventAggregator.SendMessageAsync(new Shared.Slot.Events.SlotEvents.Win(winAmount, 0));

            _counterPanel.Hide();
            
            await _switcher.ActivateBaseGameAsync(bgMode, token);
            _selectGameController.SetSelectGameButtonVisible(true);

            // End carries the raw CollapsingWinAmount, not winAmount, so it is 0 when the total
            // came from the rewards sum.
            _eventAggregator.SendMessageAsync(new End {WinAmount = response.CollapsingWinAmount,});          

            // Base-game music is restarted here only during autospins.
            if (_slotStateProvider.IsAutospins)
            {
                _musicController.PlayBaseGameMusic();
            }                

            _footer.ToIdleSpin();

            // Icons are unstuck and lock-it-link deactivated last, after the base game is back and
            // the footer is idle.
            _stickyController.UnStickIcons();
            
            _lockItLinkActivator.Deactivate();
            
        }
    }
}
