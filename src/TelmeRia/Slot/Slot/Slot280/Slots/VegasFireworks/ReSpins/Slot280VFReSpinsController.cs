/*
 * Drives the VF respin bonus from entry to payout. BeginAsync enters respins and RecoveryAsync
 * rebuilds the same state from the start-game response. PreProcessAsync and ProcessAsync run each
 * respin, RetriggerAsync refreshes the counter, and EndAsync pays out and returns to free spins or
 * the base game. Each phase reads its modes from the mode holders and branches on whether free
 * spins are active, since respins can start from either. Sticky chips, fireworks and explosions go
 * through the sticky icons controller, whose stuck-chip set has to survive until EndAsync has run
 * the win step.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.RespinsSlot.End.Controllers;
using TelmeRia.Shared.Slot.RespinsSlot.Start.Controllers;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Events.RespinEvents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot253.Respin;
using TelmeRia.Slot.Slot.Slot272.Footer;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot4;
using TelmeRia.Slot.Slot.Slot280.Config.Respin;
using TelmeRia.Slot.Slot.Slot280.Jackpot;
using TelmeRia.Slot.Slot.Slot280.Music;
using TelmeRia.Slot.Slot.Slot280.ReelCopier;
using TelmeRia.Slot.Slot.Slot280.ReSpins;
using TelmeRia.Slot.Slot.Slot280.ReSpins.Controller;
using TelmeRia.Slot.Slot.Slot280.SelectGame;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;
using TelmeRia.Slot.Slot.Slot280.Slots.VegasFireworks.StickyIcons;
using Monosyne;
using Slots.Common;
using Slots.Common.Helpers;
using XLog;

namespace TelmeRia.Slot.Slot.Slot280.Slots.VegasFireworks.ReSpins
{
    internal class Slot280VFReSpinsController : Slot280ReSpinsControllerBase
    {
        /// <summary>
        /// Static logger shared by all instances; it traces only the start and recovery entries.
        /// </summary>
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(Slot280VFReSpinsController));

        private readonly ISlot280RespinConfig _respinConfig;
        /// <summary>
        /// Set and shown in BeginAsync and RecoveryAsync, lowered in PreProcessAsync, reset in
        /// RetriggerAsync and hidden in EndAsync.
        /// </summary>
        private readonly IRespinPanelController _counterPanel;
        /// <summary>
        /// Shown only in BeginAsync, so a recovered bonus does not show the start popup again.
        /// </summary>
        private readonly IReSpinsStartController _startPopupController;

        /// <summary>
        /// Handles the sticky chips, fireworks, explosions and chip win for every phase of the
        /// bonus.
        /// </summary>
        private readonly ISlot280VFStickyIconsController _stickyIconsController;

        /// <summary>
        /// Lights are shown in BeginAsync, in RecoveryAsync and after each respin stops, and hidden
        /// at the start of EndAsync.
        /// </summary>
        private readonly IRespinLightsController _lightsController;

        /// <summary>
        /// Both conditions are looked up by name once in the constructor; later code calls
        /// IsSatisfied on them each time a branch depends on them.
        /// </summary>
        private readonly ICondition _activeSuperFreeSpinsCondition;
        private readonly ICondition _freeSpinsActiveCondition;

        /// <summary>
        /// Holds a single group, the Slot4 jackpot ids, and is used only by EndAsync.
        /// </summary>
        private readonly Slot280JackpotIconsProvider _jackpotIconsProvider;

        /// <summary>
        /// Only the shared dependencies go to the base. The respin config, counter panel, start
        /// popup, sticky and lights controllers, and both conditions stay in this class.
        /// </summary>
        public Slot280VFReSpinsController(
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
            IRespinPanelController counterPanel,

            ISlot280Slot4IconsConfig slot4IconsConfig,

            IReSpinsStartController startPopupController,

            ISlot280VFStickyIconsController stickyIconsController,

            IRespinLightsController lightsController,

            IConditionProvider conditionProvider)
            :
            base(
            framePulse,
            footer,
            totalWinAnimator,

            reelCopier,

            eventAggregator,

            switcher,

            baseGameModeHolder,
            freeSpinsModeHolder,
            reSpinsModeHolder,

            selectGameController,

            responseProvider,
            startGameResponseProvider,

            endPopupController,

            actionProvider,
            jackpotController,
            musicController,

            slotStateProvider)
        {
            _respinConfig = respinConfig;
            _counterPanel = counterPanel;

            _startPopupController = startPopupController;

            _stickyIconsController = stickyIconsController;

            _lightsController = lightsController;

            _activeSuperFreeSpinsCondition = conditionProvider.GetCondition<ICondition>("IsSuperFreeSpinsActive");
            _freeSpinsActiveCondition = conditionProvider.GetCondition<ICondition>("IsFreeSpinsActive");

            _jackpotIconsProvider = new Slot280JackpotIconsProvider(new[]
            {
                slot4IconsConfig.JackpotIconsIds,
            });
        }

        /// <summary>
        /// ReSpinsMode4 is the only respin mode this controller reports.
        /// </summary>
        protected override IEnumerable<Slot280GameMode> GetRespinModes()
        {
            yield return Slot280GameMode.ReSpinsMode4;
        }

        public override async Task BeginAsync(CancellationToken token)
        {
            // All three modes and the slot index are read from the same current response, so they
            // describe one server state.
            var response = _responseProvider.Current;

            var bgMode = _baseGameModeHolder.GetModeFromServerResponse(response);
            var fsMode = _freeSpinsModeHolder.GetModeFromServerResponse(response);
            var rsMode = _reSpinsModeHolder.GetModeFromServerResponse(response);

            // The game zone win index from the response becomes slotIndex, which is passed to the
            // reel copier on the base and free spins paths.
            var slotIndex = response.GetGameZoneWinIndexFeature().Index;

            Log.Info($"BeginReSpinsAsync: {nameof(bgMode)}={bgMode}, {nameof(rsMode)}={rsMode}, {nameof(slotIndex)}={slotIndex}");

            // Cancellation is checked once before any visual change; the awaits that follow also
            // pass the token on.
            token.ThrowIfCancellationRequested();

            // Select game stays hidden for the whole bonus; EndAsync shows it again only on the
            // base game path.
            _selectGameController.SetSelectGameButtonVisible(false);

            // Chips are stuck and fireworks prepared before they are shown, and all of this
            // happens before the reels switch to the respin mode.
            await _stickyIconsController.StickIconsAsync(token).WithCancellation(token);
            await _stickyIconsController.PrepareFireworksAsync(token).WithCancellation(token);

            _stickyIconsController.ShowFireworks();

            _lightsController.ShowLights();

            // Free spins path: reels are copied from the free spins mode, activation is
            // synchronous and the music stops at once.
            if (_freeSpinsActiveCondition.IsSatisfied())
            {
                _reelCopier.CopyReels(fsMode, rsMode, slotIndex);
                _switcher.ActivateReSpins(rsMode);

                _musicController.StopAllMusic();
            }
            else
            {
                // Base game path: the footer win is reset, reels are copied from the base mode,
                // the music fades and the respin activation is awaited.
                _footer.ResetWin();
                _reelCopier.CopyReels(bgMode, rsMode, slotIndex);

                _musicController.StopAllMusicWithFade();

                await _switcher.ActivateReSpinsAsync(rsMode, token);
            }
            // On either path, the start popup appears only after the respin reels are active.
            await _startPopupController.ShowPopupAsync(token).WithCancellation(token);

            // The footer enters the busy respin state only after the popup has finished.
            _footer.ToBusySpin();
            _footer.SetReSpinMode(true);

            _musicController.PlayReSpinsMusic();

            // The counter starts at the full ReSpinCount; PreProcessAsync lowers the shown value
            // by one before each spin.
            _counterPanel.UpdateCounter(response.ReSpinCount);
            _counterPanel.Show();

            // Explosions run last, over the chips that StickIconsAsync added to the sticked set.
            await _stickyIconsController.ShowExplosionsAsync(token).WithCancellation(token);

            // On both paths, Start carries CollapsingWinAmount as the starting win.
            _eventAggregator.SendMessageAsync(new Start{WinAmount = response.CollapsingWinAmount});
        }

        public override async Task RecoveryAsync(CancellationToken token)
        {
            // Recovery reads the spin response embedded in the start-game response, not
            // _responseProvider.Current.
            var response = _startGameResponseProvider.Response.SpinResponse;

            var baseGameMode = _baseGameModeHolder.GetModeFromServerResponse(response);
            var freeSpinsMode = _freeSpinsModeHolder.GetModeFromServerResponse(response);
            var resPinsMode = _reSpinsModeHolder.GetModeFromServerResponse(response);

            Log.Info($"RecoveryReSpinsAsync: rsMode={resPinsMode}");

            token.ThrowIfCancellationRequested();

            // In free spins, the footer is rebuilt from the response: the win comes from
            // FreeSpinsAmount, free spin mode is turned on, and the counter uses FreeSpins.Count
            // against TotalFreeSpins.
            if (_freeSpinsActiveCondition.IsSatisfied())
            {
                _footer.SetWin((long)response.FreeSpinsAmount, 0);
                _footer.SetFreeSpinMode(true);
                _footer.SetFreeSpinsCounter(response.FreeSpins.Count, response.TotalFreeSpins, 1);

                // Uses the two-argument CopyReels, without the slot index that BeginAsync passes.
                _reelCopier.CopyReels(freeSpinsMode, resPinsMode);
            }
            else
            {
                _reelCopier.CopyReels(baseGameMode, resPinsMode);
            }

            // Recovery has no start popup, no fireworks preparation and no explosions. It restores
            // only the footer, reels, mode, counter, select game button, music, chips and lights.
            _footer.ToBusySpin();
            _footer.SetReSpinMode(true);

            // During recovery, activation is synchronous whichever mode the reels came from.
            _switcher.ActivateReSpins(resPinsMode);

            _counterPanel.UpdateCounter(response.ReSpinCount);
            _counterPanel.Show();

            _selectGameController.SetSelectGameButtonVisible(false);

            _musicController.PlayReSpinsMusic();

            // Refills the sticked set from the recovered response, so the win step in EndAsync
            // covers the recovered chips.
            await _stickyIconsController.StickIconsAsync(token).WithCancellation(token);

            _lightsController.ShowLights();

            _eventAggregator.SendMessageAsync(new Start{WinAmount = response.CollapsingWinAmount});
        }

        public override Task PreProcessAsync(CancellationToken token)
        {
            // Before the spin request, the counter shows one respin fewer than the current
            // response reports; for example, ReSpinCount 3 shows 2. The returned task is the spin
            // itself.
            _counterPanel.UpdateCounter(_responseProvider.Current.ReSpinCount - 1);

            return _actionProvider.SpinAsync(token);
        }

        public override async Task ProcessAsync(CancellationToken token)
        {
            // Fireworks are prepared before the reels stop, and the lights come back only once the
            // stop has finished.
            await _stickyIconsController.PrepareFireworksAsync(token).WithCancellation(token);

            await _actionProvider.StopAsync(token).WithCancellation(token);

            _lightsController.ShowLights();

            // Only positions that became sticky since the previous response are added; the
            // explosions that follow run over the whole sticked set.
            await _stickyIconsController.StickNewIconsAsync(token).WithCancellation(token);

            await _stickyIconsController.ShowExplosionsAsync(token).WithCancellation(token);

            // After each respin, Update carries the current response's WinAmount.
            _eventAggregator.SendMessageAsync(new Update(_responseProvider.Current.WinAmount));
        }

        public override Task RetriggerAsync(CancellationToken token)
        {
            // A retrigger resets the counter to the full ReSpinCount, for example back to 3 after
            // it showed 2, then waits RespinRetriggerDelay on the frame pulse.
            _counterPanel.UpdateCounter(_responseProvider.Current.ReSpinCount);

            return GameTimer.Wait(_respinConfig.RespinRetriggerDelay, _framePulse, token);
        }

        public override async Task EndAsync(CancellationToken token)
        {
            // The modes and slot index come from the current response, which at this point is the
            // last respin's.
            var response = _responseProvider.Current;

            var bgMode = _baseGameModeHolder.GetModeFromServerResponse(response);
            var fsMode = _freeSpinsModeHolder.GetModeFromServerResponse(response);
            var rsMode = _reSpinsModeHolder.GetModeFromServerResponse(response);

            var slotIndex = response.GetGameZoneWinIndexFeature().Index;

            // Respin footer mode, lights and music all end before any payout animation starts.
            _footer.SetReSpinMode(false);

            _lightsController.HideLights();

            _musicController.StopAllMusicWithFade();

            // WinAsync reads the sticked chip set, so it must complete before UnstickIcons clears
            // that set further down.
            await _stickyIconsController.WinAsync(token).WithCancellation(token);

            // Jackpots are paid for the respin mode using the single Slot4 jackpot group.
            await _jackpotController.ProcessJackpotsWinAsync(rsMode, _jackpotIconsProvider, token).WithCancellation(token);

            // In free spins this is FreeSpinsAmount, otherwise CollapsingWinAmount. It feeds only
            // the total win animator, while the popup is given response.WinAmount.
            var winAmount = _freeSpinsActiveCondition.IsSatisfied()
                ? response.FreeSpinsAmount
                : response.CollapsingWinAmount;

            await _endPopupController.ShowPopupAsync(response.WinAmount, token).WithCancellation(token);

            _totalWinAnimator.UpdateTotalWin(winAmount);

            // After the total win update, waits RespinWinboxUpdateDelay before the counter is
            // hidden and modes switch.
            await GameTimer.Wait(_respinConfig.RespinWinboxUpdateDelay, _framePulse, token).WithCancellation(token);

            _counterPanel.Hide();

            // The free spins condition is checked again at this point. Reels go from the respin
            // mode back to free spins without a slot index.
            if (_freeSpinsActiveCondition.IsSatisfied())
            {
                _reelCopier.CopyReels(rsMode, fsMode);
                _switcher.ActivateFreeSpins(fsMode);

                // Plays super free spins music when that condition holds, otherwise the regular
                // free spins music.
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
                // The base path copies reels back using the slot index, awaits base activation,
                // restores select game and sends Win with CollapsingWinAmount.
                _reelCopier.CopyReels(rsMode, bgMode, slotIndex);
                await _switcher.ActivateBaseGameAsync(bgMode, token);
                _selectGameController.SetSelectGameButtonVisible(true);
                _eventAggregator.SendMessage(new global::TelmeRia.Shared.Slot.Events.SlotEvents.Win(response.CollapsingWinAmount));
                // Base game music restarts here only during autospins.
                if (_slotStateProvider.IsAutospins)
                {
                    _musicController.PlayBaseGameMusic();
                }
            }

            // Runs on both paths after the payout, clearing the sticky control and the sticked set
            // before the next bonus.
            _stickyIconsController.UnstickIcons();

            // End carries CollapsingWinAmount on both paths, including free spins.
            _eventAggregator.SendMessageAsync(new End{WinAmount = response.CollapsingWinAmount});

            // The footer returns to idle last, after every mode and music change.
            _footer.ToIdleSpin();
        }
    }
}
