/*
 * Runs the five-icons re-spin round on a single engine taken from the current base-game layout.
 * Each step reads two values from a spin response: the base-game mode and the winning game-zone
 * index. The slot configurator maps these to one engine index, so only that engine spins and
 * stops. Begin shows the info popup, then dims the configured icons and pre-sticks the base-game
 * icons before setting the re-spin mode. Recovery does the same from the start-game response,
 * activating the base game first and skipping the popup. End undims, unsticks and shows the
 * select-game button again.
 */
namespace TelmeRia.Slot.Slot.Slot280.Slots.PearlsFromTheDeep.ReSpins.FiveIconsRespin
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Monosyne;

    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
    using TelmeRia.Shared.Slot.RespinsSlot.Info.Controllers;
    using global::Slots.Common;

    using global::Slots.Common.Helpers;
    using TelmeRia.Slot.Common.Infra;
    using TelmeRia.Slot.Footer;
    using TelmeRia.Slot.MultiEngine;
    using TelmeRia.Slot.Slot.Slot272.Footer;
    using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot2;
    using TelmeRia.Slot.Slot.Slot280.Jackpot;
    using TelmeRia.Slot.Slot.Slot280.Music;
    using TelmeRia.Slot.Slot.Slot280.ReelCopier;
    using TelmeRia.Slot.Slot.Slot280.ReSpins;
    using TelmeRia.Slot.Slot.Slot280.ReSpins.Controller;
    using TelmeRia.Slot.Slot.Slot280.ReSpins.StickyIcons.Sticky;
    using TelmeRia.Slot.Slot.Slot280.SelectGame;
    using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
    using TelmeRia.Slot.Slot.Slot280.SlotSwitcher;
    using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
    using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;

    internal class Slot280PFTD5IconsReSpinsController : Slot280ReSpinsControllerBase
    {
        private readonly Slot280SlotConfigurator _slotConfigurator;
        private readonly Slot280PFTDIconsDimmer _iconsDimmer;
        private readonly IReSpinsInfoController _reSpinsInfoController;
        private readonly Slot280StickyIconRendererController _stickyController;

        public Slot280PFTD5IconsReSpinsController(IFramePulse framePulse, 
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
            TelmeRia.Shared.Slot.RespinsSlot.End.Controllers.IReSpinsEndController endPopupController, 
            Slot280ReSpinsActionProvider actionProvider, 
            Slot280JackpotController jackpotController, 
            Slot280GameMusicController musicController, 
            ISlotStateProvider slotStateProvider,
            Slot280SlotConfigurator slotConfigurator,
            Slot280PFTDIconsDimmer iconsDimmer,
            IReSpinsInfoController reSpinsInfoController,
            Slot280StickyIconRendererController stickyController) :
            base(framePulse, footer, totalWinAnimator, reelCopier, eventAggregator, switcher, 
                baseGameModeHolder, freeSpinsModeHolder, reSpinsModeHolder, selectGameController, 
                responseProvider, startGameResponseProvider, endPopupController, actionProvider, 
                jackpotController, musicController, slotStateProvider)
        {
            _slotConfigurator = slotConfigurator;
            _iconsDimmer = iconsDimmer;
            _reSpinsInfoController = reSpinsInfoController;
            _stickyController = stickyController;
        }

        #pragma warning disable 1998
        /// <summary>
        /// Yields an empty sequence, so this controller lists no re-spin modes of its own.
        /// </summary>
        protected override IEnumerable<Slot280GameMode> GetRespinModes()
        {
            yield break;
        }
        #pragma warning restore 1998

        #region IReSpinsSlotController implementation

        /// <summary>
        /// Both modes and the zone index come from the same current response. This keeps the dimmed
        /// engine, the stuck icons and the re-spin mode consistent with one another.
        /// </summary>
        public override async Task BeginAsync(CancellationToken token)
        {
            var response = _responseProvider.Current;

            var bgMode = _baseGameModeHolder.GetModeFromServerResponse(response);
            var rsMode = _reSpinsModeHolder.GetModeFromServerResponse(response);

            var slotIndex = response.GetGameZoneWinIndexFeature().Index;

            // The popup is awaited first. Dimming, sticking and the mode change run only after the
            // popup task completes.
            await _reSpinsInfoController.ShowPopupAsync(token).WithCancellation(token);
            _iconsDimmer.DimIcons();
            _stickyController.PreStickBaseGameIcons(bgMode, slotIndex);
            // The re-spin mode is set last, after the icons are dimmed and stuck.
            _reSpinsModeHolder.CurrentMode = rsMode;
        }

        public override Task RecoveryAsync(CancellationToken token)
        {
            // Recovery reads the start-game response's spin response, not the current one.
            var response = _startGameResponseProvider.Response.SpinResponse;

            var baseGameMode = _baseGameModeHolder.GetModeFromServerResponse(response);
            var respinGameMode = _reSpinsModeHolder.GetModeFromServerResponse(response);

            var slotIndex = response.GetGameZoneWinIndexFeature().Index;

            // Activates the base-game layout for the recovered mode, then pre-sticks that mode's
            // icons and dims.
            _switcher.ActivateBaseGame(baseGameMode);
            _stickyController.PreStickBaseGameIcons(baseGameMode, slotIndex);
            // DimIcons resolves its engine from the current spin response, not from the start-game
            // response read above.
            _iconsDimmer.DimIcons();
            _reSpinsModeHolder.CurrentMode = respinGameMode;

            return Task.CompletedTask;
        }

        public override Task PreProcessAsync(CancellationToken token)
        {
            var response = _responseProvider.Current;

            var bgMode = _baseGameModeHolder.GetModeFromServerResponse(response);

            var slotIndex = response.GetGameZoneWinIndexFeature().Index;
            // Maps the zone index into the mode's engine list. For example, if the mode's engines
            // are [3, 4, 5] and slotIndex is 1, engine 4 is used. An index outside the list fails
            // here.
            var engineIndex = _slotConfigurator.GetEngineIndexesByMode(bgMode)[slotIndex];

            // Only this one engine is spun. The other engines in the layout are left as they are.
            return _actionProvider.SpinEngineAsync(engineIndex, token);
        }

        public override Task ProcessAsync(CancellationToken token)
        {
            var response = _responseProvider.Current;

            var bgMode = _baseGameModeHolder.GetModeFromServerResponse(response);

            var slotIndex = response.GetGameZoneWinIndexFeature().Index;
            // Repeats PreProcessAsync's lookup on the same current response, so the engine that
            // stops is the same engine that was spun.
            var engineIndex = _slotConfigurator.GetEngineIndexesByMode(bgMode)[slotIndex];

            return _actionProvider.StopEngineAsync(engineIndex, token);
        }

        /// <summary>
        /// Retrigger does nothing within the five-icons round.
        /// </summary>
        public override Task RetriggerAsync(CancellationToken token)
        {
            return Task.CompletedTask;
        }

        public override Task EndAsync(CancellationToken token)
        {
            // Undoes Begin's visual setup: it restores the icons, clears the sticky overlay and
            // shows the select-game button again.
            _iconsDimmer.UndimIcons();
            _stickyController.UnStickIcons();

            _selectGameController.SetSelectGameButtonVisible(true);

            return Task.CompletedTask;
        }

        #endregion
    }
}
