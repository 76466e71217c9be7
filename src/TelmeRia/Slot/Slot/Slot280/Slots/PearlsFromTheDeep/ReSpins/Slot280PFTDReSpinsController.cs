/*
 * Adapts the Slot280 respin flow of Slot280WHReSpinsController to the PFTD variant. The base class
 * drives the respin sequence, and this class overrides only a few of its steps. It limits respins
 * to a single mode and releases the base game mode's sticky icons after the base start sequence.
 * It undims icons before the base end sequence, pays jackpots with the Slot2 small and big jackpot
 * icon groups, and activates respins through the switcher call that keeps icons. Fields such as
 * _baseGameModeHolder, _stickyController, _jackpotController, _responseProvider and _switcher come
 * from the base class.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.RespinsSlot.End.Controllers;
using TelmeRia.Shared.Slot.RespinsSlot.Start.Controllers;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot137.Respins;
using TelmeRia.Slot.Slot.Slot272.Footer;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot1;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot2;
using TelmeRia.Slot.Slot.Slot280.Config.Respin;
using TelmeRia.Slot.Slot.Slot280.Jackpot;
using TelmeRia.Slot.Slot.Slot280.Music;
using TelmeRia.Slot.Slot.Slot280.ReelCopier;
using TelmeRia.Slot.Slot.Slot280.ReSpins;
using TelmeRia.Slot.Slot.Slot280.ReSpins.StickyIcons.Sticky;
using TelmeRia.Slot.Slot.Slot280.SelectGame;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;
using TelmeRia.Slot.Slot.Slot280.Slots.PearlsFromTheDeep.ReSpins.FiveIconsRespin;
using TelmeRia.Slot.Slot.Slot280.Slots.WildHowl.ReSpins;
using Monosyne;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot280.Slots.PearlsFromTheDeep.ReSpins
{
    internal class Slot280PFTDReSpinsController : Slot280WHReSpinsController
    {
        /// <summary>
        /// Used only in EndAsync to undim icons; nothing in this class dims them.
        /// </summary>
        private readonly Slot280PFTDIconsDimmer _iconsDimmer;

        /// <summary>
        /// Built once in the constructor and reused for every jackpot payout in
        /// ProcessJackpotWinAsync.
        /// </summary>
        private readonly Slot280JackpotIconsProvider _jackpotIconsProvider;

        /// <summary>
        /// The base receives the Slot1 icon config. The Slot2 config is read only here, to build
        /// the jackpot icon provider. The dimmer is kept for EndAsync.
        /// </summary>
        public Slot280PFTDReSpinsController(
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

            IConditionProvider conditionProvider,

            Slot280PFTDIconsDimmer iconsDimmer,

            ISlot280Slot2IconsConfig slot2IconsConfig)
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

            slotStateProvider,

            respinConfig,
            counterPanel,
            slot1IconsConfig,

            stickyController,

            conditionProvider)
        {
            _iconsDimmer = iconsDimmer;

            // Two groups go to the provider in this order: the small jackpot ids first, then the
            // big ones, both from the Slot2 icon config.
            _jackpotIconsProvider = new Slot280JackpotIconsProvider(new[]
            {
                slot2IconsConfig.SmallJackpotIconsIds,
                slot2IconsConfig.BigJackpotIconsIds,
            });
        }

        /// <summary>
        /// Only ReSpinsMode2GiantReel is yielded, so this controller reports exactly one respin
        /// mode.
        /// </summary>
        protected override IEnumerable<Slot280GameMode> GetRespinModes()
        {
            yield return Slot280GameMode.ReSpinsMode2GiantReel;
        }

        public override async Task BeginAsync(CancellationToken token)
        {
            // The whole base start sequence completes before any sticky icons are released.
            await base.BeginAsync(token);

            // The mode comes from the current spin response, so the icons released are those stuck
            // for the base game mode that response names.
            var bgMode = _baseGameModeHolder.GetModeFromServerResponse(_responseProvider.Current);

            _stickyController.UnStickIconsForMode(bgMode);
        }

        public override Task EndAsync(CancellationToken token)
        {
            // Undimming runs synchronously before the base end sequence starts. The returned task
            // is the base one, so callers await only the base end.
            _iconsDimmer.UndimIcons();

            return base.EndAsync(token);
        }

        protected override Task ProcessJackpotWinAsync(Slot280GameMode mode, CancellationToken token)
        {
            // Replaces the base jackpot icon source with the Slot2 groups built in the
            // constructor; the mode is passed through unchanged.
            return _jackpotController.ProcessJackpotsWinAsync(mode, _jackpotIconsProvider, token);
        }

        protected override Task ActivateReSpinsAsync(Slot280GameMode mode, CancellationToken token)
        {
            // Uses the switcher's keep-icons activation instead of plain respin activation; the
            // mode and token pass straight through.
            return _switcher.ActivateReSpinsAndKeepIconsAsync(mode, token);
        }
    }
}
