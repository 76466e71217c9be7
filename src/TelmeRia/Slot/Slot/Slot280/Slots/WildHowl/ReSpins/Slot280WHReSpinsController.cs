/*
 * Drives the re-spins feature for one slot variant. BeginAsync starts re-spins, and RecoveryAsync
 * restores them for a resumed session. PreProcessAsync and ProcessAsync wrap each spin,
 * RetriggerAsync extends the count, and EndAsync finishes. Each phase reads the base-game,
 * free-spins and re-spin modes from a server response, copies reels between modes, switches the
 * active slot, and updates footer, music, counter panel and sticky icons. The "IsFreeSpinsActive"
 * condition decides which mode the reels come from and return to, and which win amount is
 * reported. Start, Update and End messages go out through the event aggregator; the other services
 * are inherited fields.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.RespinsSlot.End.Controllers;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Events.RespinEvents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot272.Footer;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot1;
using TelmeRia.Slot.Slot.Slot280.Config.Respin;
using TelmeRia.Slot.Slot.Slot280.Jackpot;
using TelmeRia.Slot.Slot.Slot280.Music;
using TelmeRia.Slot.Slot.Slot280.ReelCopier;
using TelmeRia.Slot.Slot.Slot280.ReSpins;
using TelmeRia.Slot.Slot.Slot280.ReSpins.Controller;
using TelmeRia.Slot.Slot.Slot280.ReSpins.StickyIcons.Sticky;
using TelmeRia.Slot.Slot.Slot280.SelectGame;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;
using Monosyne;
using Monosyne.Ext;
using Slots.Common;
using Slots.Common.Helpers;
using XLog;

namespace TelmeRia.Slot.Slot.Slot280.Slots.WildHowl.ReSpins
{
    internal class Slot280WHReSpinsController : Slot280ReSpinsControllerBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(Slot280WHReSpinsController));

        private readonly ISlot280RespinConfig _respinConfig;
        private readonly ISlot137RespinCounterPanel _counterPanel;
        
        /// <summary>
        /// Protected so derived controllers can reach it; it sticks icons for a re-spin mode, plays
        /// their win animation and unsticks them at the end.
        /// </summary>
        protected readonly Slot280StickyIconRendererController _stickyController;
        
        private readonly ICondition _freeSpinsActiveCondition;
        private readonly ICondition _activeSuperFreeSpinsCondition;
        private readonly Slot280JackpotIconsProvider _jackpotIconsProvider;

        public Slot280WHReSpinsController(
            IFramePulse framePulse,
            ISpinStopFooter footer,
            ISlot272TotalWinAnimator totalWinAnimator,
            Slot280ReelCopier reelCopier,
            IEventAggregator eventAggregator,
            ISlot280SlotSwitcherController switcher,
            Slot280BaseGameModeHolder baseGameModeHolder,
            Slot280FreeSpinsModeHolder freeSpinsModeHolder,
            Slot280ReSpinsModeHolder reSpinsModeHolder,
            Slot280SelectGameController selectGameController,
            IResponseProvider<SpinResponse> responseProvider,
            IStartGameResponseProvider startGameResponseProvider,
            IReSpinsEndController endPopupController,
            Slot280ReSpinsActionProvider actionProvider,
            Slot280JackpotController jackpotController,
            Slot280GameMusicController musicController,
            ISlotStateProvider slotStateProvider,
            ISlot280RespinConfig respinConfig,
            ISlot137RespinCounterPanel counterPanel,
            ISlot280Slot1IconsConfig slot1IconsConfig,
            Slot280StickyIconRendererController stickyController,
            IConditionProvider conditionProvider) : base(framePulse, footer, totalWinAnimator, reelCopier, eventAggregator, switcher, baseGameModeHolder, freeSpinsModeHolder, reSpinsModeHolder, selectGameController, responseProvider, startGameResponseProvider, endPopupController, actionProvider, jackpotController, musicController, slotStateProvider)
        {
            _respinConfig = respinConfig;
            _counterPanel = counterPanel;
            _stickyController = stickyController;
            // Conditions are fetched once by name, but IsSatisfied is called at each decision
            // point, so each branch reflects the state at that moment.
            _freeSpinsActiveCondition = conditionProvider.GetCondition<ICondition>("IsFreeSpinsActive");
            _activeSuperFreeSpinsCondition = conditionProvider.GetCondition<ICondition>("IsSuperFreeSpinsActive");
            // Built from a single-element array holding the Slot1 config's jackpot icon ids;
            // ProcessJackpotWinAsync passes it to the jackpot controller when re-spins end.
            _jackpotIconsProvider = new Slot280JackpotIconsProvider(new []{slot1IconsConfig.JackpotIconsIds});
        }

        /// <summary>
        /// Only ReSpinsMode1 is yielded, so this variant has a single re-spin mode.
        /// </summary>
        protected override IEnumerable<Slot280GameMode> GetRespinModes()
        {
            yield return Slot280GameMode.ReSpinsMode1;
        }

        public override async Task BeginAsync(CancellationToken token)
        {
            var response = _responseProvider.Current;
            var bgMode = _baseGameModeHolder.GetModeFromServerResponse(response);
            var fsMode = _freeSpinsModeHolder.GetModeFromServerResponse(response);
            var rsMode = _reSpinsModeHolder.GetModeFromServerResponse(response);

            Log.Info($"BeginReSpinsAsync: bgMode={bgMode}, rsMode={rsMode}");
            token.ThrowIfCancellationRequested();

            // Sticks icons for rsMode before any reel copy or mode switch; RecoveryAsync makes the
            // same call only after copying reels.
            _stickyController.PreStickIcons(rsMode);

            _selectGameController.SetSelectGameButtonVisible(false);
            
            // From free spins, reels are copied from fsMode, the switch is synchronous, music
            // stops without fade and the footer win is kept. From the base game, the footer win is
            // reset first, reels come from bgMode, music fades, and the virtual
            // ActivateReSpinsAsync is awaited.
            if (_freeSpinsActiveCondition.IsSatisfied())
            {
                _reelCopier.CopyReels(fsMode, rsMode);
                _switcher.ActivateReSpins(rsMode);
                _musicController.StopAllMusic();
            }
            else
            {
                _footer.ResetWin();
                _reelCopier.CopyReels(bgMode, rsMode);
                _musicController.StopAllMusicWithFade();
                await ActivateReSpinsAsync(rsMode, token);
            }

            // Start carries the response's CollapsingWinAmount as the opening win for listeners.
            _eventAggregator.SendMessage(new Start
            {
                WinAmount = _responseProvider.Current.CollapsingWinAmount
            });

            _footer.ToBusySpin();
            _footer.SetReSpinMode(true);
            _musicController.PlayReSpinsMusic();

            // The counter panel is shown with ReSpinCount from the response, and BeginAsync
            // completes only when that show action has finished on the frame pulse.
            var action = _counterPanel.GetShowAction(_responseProvider.Current.ReSpinCount);
            await _framePulse.StartActionAsync(action, token);
        }

        public override Task RecoveryAsync(CancellationToken token)
        {
            // Modes are read from the start-game response's SpinResponse, while the counter
            // further down still reads _responseProvider.Current.
            var response = _startGameResponseProvider.Response.SpinResponse;
            var bgMode = _baseGameModeHolder.GetModeFromServerResponse(response);
            var fsMode = _freeSpinsModeHolder.GetModeFromServerResponse(response);
            var rsMode = _reSpinsModeHolder.GetModeFromServerResponse(response);

            Log.Info($"RecoveryReSpinsAsync: rsMode={rsMode}");
            token.ThrowIfCancellationRequested();

            if (_freeSpinsActiveCondition.IsSatisfied())
            {
                // Restores the free-spins footer: the win comes from FreeSpinsAmount cast to long,
                // and the counter from FreeSpins.Count and TotalFreeSpins.
                _footer.SetWin((long)response.FreeSpinsAmount, 0);
                _footer.SetFreeSpinMode(true);
                _footer.SetFreeSpinsCounter(response.FreeSpins.Count, response.TotalFreeSpins, 1);
                _reelCopier.CopyReels(fsMode, rsMode);
            }
            else
            {
                _reelCopier.CopyReels(bgMode, rsMode);
            }

            _footer.ToBusySpin();
            _footer.SetReSpinMode(true);
            _stickyController.PreStickIcons(rsMode);
            _switcher.ActivateReSpins(rsMode);
            _selectGameController.SetSelectGameButtonVisible(false);
            // The task from SendMessageAsync is not awaited, so recovery goes on without waiting
            // for handlers.
            _eventAggregator.SendMessageAsync(new Start { WinAmount = response.CollapsingWinAmount });

            // Sets the counter directly with false as the second argument; PreProcessAsync and
            // RetriggerAsync pass true.
            _counterPanel.ManualUpdate(_responseProvider.Current.ReSpinCount, false);
            _musicController.PlayReSpinsMusic();

            var action = _counterPanel.GetRecoveryAction();
            // Not async: the returned task is the recovery action running on the frame pulse.
            return _framePulse.StartActionAsync(action, token);
        }
        
        public override Task PreProcessAsync(CancellationToken token)
        {
            // Shows one fewer than the response's ReSpinCount before the spin is requested; with
            // ReSpinCount 3 the panel shows 2 as the reels start.
            _counterPanel.ManualUpdate(_responseProvider.Current.ReSpinCount - 1, true);
            return _actionProvider.SpinAsync(token);
        }

        public override async Task ProcessAsync(CancellationToken token)
        {
            // Waits for the reels to stop, then sends Update with the response's WinAmount without
            // awaiting handlers.
            await _actionProvider.StopAsync(token).WithCancellation(token);

            _eventAggregator.SendMessageAsync(new Update(_responseProvider.Current.WinAmount));
        }

        public override Task RetriggerAsync(CancellationToken token)
        {
            // Runs the counter update to the new ReSpinCount and then a RespinRetriggerDelay pause
            // in sequence, so the returned task ends after both.
            var sequence = new Monosyne.Actions.Interval.SequenceInterval(
                _counterPanel.GetManualUpdateAction(_responseProvider.Current.ReSpinCount, true),
                new Monosyne.Actions.Interval.DelayAction(_respinConfig.RespinRetriggerDelay)
            );

            return _framePulse.StartActionAsync(sequence, token);
        }

        public override async Task EndAsync(CancellationToken token)
        {
            var response = _responseProvider.Current;
            var bgMode = _baseGameModeHolder.GetModeFromServerResponse(response);
            var fsMode = _freeSpinsModeHolder.GetModeFromServerResponse(response);
            var rsMode = _reSpinsModeHolder.GetModeFromServerResponse(response);
            // The game-zone win index is used only in the base-game branch, to pick the target
            // when reels are copied back.
            var slotIndex = _responseProvider.Current.GetGameZoneWinIndexFeature().Index;

            Log.Info($"EndReSpinsAsync: bgMode={bgMode}, fsMode={fsMode}, rsMode={rsMode}, slotIndex={slotIndex}");
            token.ThrowIfCancellationRequested();

            // The sticky icons' win animation and the counter's complete action run in parallel;
            // the method continues once both finish.
            await Task.WhenAll(
                _stickyController.PlayWinAnimationAsync(rsMode, token),
                _framePulse.StartActionAsync(_counterPanel.GetCompleteAction(), token)
            ).WithCancellation(token);
            
            _footer.SetReSpinMode(false);
            _musicController.StopAllMusicWithFade();
            
            // Jackpot processing runs after re-spin mode is switched off and music fades, and the
            // end popup with WinAmount follows it.
            await ProcessJackpotWinAsync(rsMode, token).WithCancellation(token);
            await _endPopupController.ShowPopupAsync(response.WinAmount, token).WithCancellation(token);
            
            
            // The reported win is FreeSpinsAmount when returning to free spins, otherwise
            // CollapsingWinAmount; the same value feeds the total-win animator, the Win message
            // and End.
            var winAmount = _freeSpinsActiveCondition.IsSatisfied() ? response.FreeSpinsAmount : response.CollapsingWinAmount;
            _totalWinAnimator.UpdateTotalWin(winAmount);

            if (_freeSpinsActiveCondition.IsSatisfied())
            {
                // Back to free spins: reels are copied into fsMode, the switch is synchronous, and
                // super or regular free-spins music starts depending on the second condition.
                _reelCopier.CopyReels(rsMode, fsMode);
                _switcher.ActivateFreeSpins(fsMode);
                if (_activeSuperFreeSpinsCondition.IsSatisfied())             
                {                 
                    _musicController.PlaySuperFreeSpinsMusic();
                }                 
                else                 
                {                     
                    _musicController.PlayFreeSpinsMusic();
                }
            }
            else
            {
                // Back to the base game: the switch is awaited, the select-game button returns and
                // a Win message is sent; base-game music restarts only when autospins are on.
                _reelCopier.CopyReels(rsMode, bgMode, slotIndex);
                await _switcher.ActivateBaseGameAsync(bgMode, token);
                _selectGameController.SetSelectGameButtonVisible(true);

                _eventAggregator.SendMessage(new Shared.Slot.Events.SlotEvents.Win((long)winAmount, 0));

                if (_slotStateProvider.IsAutospins)
                {
                    _musicController.PlayBaseGameMusic();
                }
            }
            
            // Footer idle, unsticking and the End message come only after the mode switch, and End
            // is not awaited.
            _footer.ToIdleSpin();

            _stickyController.UnStickIcons();

            _eventAggregator.SendMessageAsync(new End { WinAmount = winAmount });
        }

        /// <summary>
        /// Virtual hook, so derived controllers can change how the jackpot win is processed.
        /// </summary>
        protected virtual Task ProcessJackpotWinAsync(Slot280GameMode mode, CancellationToken token)
        {
            return _jackpotController.ProcessJackpotsWinAsync(mode, _jackpotIconsProvider, token);
        }

        /// <summary>
        /// Virtual hook, used only on the base-game path of BeginAsync; the free-spins path calls
        /// the synchronous ActivateReSpins directly.
        /// </summary>
        protected virtual Task ActivateReSpinsAsync(Slot280GameMode mode, CancellationToken token)
        {
            return _switcher.ActivateReSpinsAsync(mode, token);
        }
    }
}
