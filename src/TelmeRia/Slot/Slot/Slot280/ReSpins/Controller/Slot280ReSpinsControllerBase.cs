/*
 * Abstract base for Slot280 re-spins controllers: it holds the shared collaborators that
 * subclasses work with and answers which game modes a subclass handles. IsModeSupported checks a
 * mode against the subclass's GetRespinModes sequence, so a caller can ask a controller whether it
 * owns a mode. The six async steps (begin, recovery, pre-process, process, retrigger and end) are
 * all abstract and take a cancellation token, and the base class imposes no order or state between
 * them. The constructor only stores the arguments it receives in matching protected read-only
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.RespinsSlot.End.Controllers;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot272.Footer;
using TelmeRia.Slot.Slot.Slot280.Jackpot;
using TelmeRia.Slot.Slot.Slot280.Music;
using TelmeRia.Slot.Slot.Slot280.ReelCopier;
using TelmeRia.Slot.Slot.Slot280.SelectGame;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes.ModeHolders;
using Monosyne;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot280.ReSpins.Controller
{
    internal abstract class Slot280ReSpinsControllerBase : ISlot280ReSpinsSlotController
    {
        protected readonly IFramePulse _framePulse;
        protected readonly ISpinStopFooter _footer;
        protected readonly ISlot272TotalWinAnimator _totalWinAnimator;
        /// <summary>
        /// Dispatcher that copies reel symbols between two modes, looked up by the from/to pair;
        /// see Slot280ReelCopier.
        /// </summary>
        protected readonly Slot280ReelCopier _reelCopier;
        protected readonly IEventAggregator _eventAggregator;
        protected readonly ISlot280SlotSwitcherController _switcher;
        protected readonly IReSpinsPopupController _eventSender;
        protected readonly Slot280BaseGameModeHolder _baseGameModeHolder;
        protected readonly Slot280FreeSpinsModeHolder _freeSpinsModeHolder;
        protected readonly Slot280ReSpinsModeHolder _reSpinsModeHolder;
        protected readonly Slot280SelectGameController _selectGameController;
        protected readonly IResponseProvider<SpinResponse> _responseProvider;
        protected readonly IStartGameResponseProvider _startGameResponseProvider;
        protected readonly IReSpinsEndController _endPopupController;
        protected readonly Slot280ReSpinsActionProvider _actionProvider;
        protected readonly Slot280JackpotController _jackpotController;
        protected readonly Slot280GameMusicController _musicController;
        protected readonly ISlotStateProvider _slotStateProvider;

        /// <summary>
        /// Calls GetRespinModes again on every check, so a subclass may build a fresh sequence each
        /// time. An empty sequence makes every mode unsupported.
        /// </summary>
        public bool IsModeSupported(Slot280GameMode mode)
        {
            return GetRespinModes().Contains(mode);
        }

        /// <summary>
        /// Subclasses list the modes they own here. Duplicates do no harm, because only membership
        /// is tested.
        /// </summary>
        protected abstract IEnumerable<Slot280GameMode> GetRespinModes();

        /// <summary>
        /// Each step receives a cancellation token that subclasses can pass on to the work they
        /// await.
        /// </summary>
        public abstract Task BeginAsync(CancellationToken token);
        public abstract Task RecoveryAsync(CancellationToken token);
        public abstract Task PreProcessAsync(CancellationToken token);
        public abstract Task ProcessAsync(CancellationToken token);
        public abstract Task RetriggerAsync(CancellationToken token);
        public abstract Task EndAsync(CancellationToken token);

        /// <summary>
        /// Only assigns references and checks none of them for null, so a missing dependency shows
        /// up only when a subclass uses it.
        /// </summary>
        public Slot280ReSpinsControllerBase(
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
             ISlotStateProvider slotStateProvider
            )
        {
            _framePulse = framePulse;
            _footer = footer;
            _totalWinAnimator = totalWinAnimator;
            _reelCopier = reelCopier;
            _eventAggregator = eventAggregator;
            _switcher = switcher;
            _baseGameModeHolder = baseGameModeHolder;
            _freeSpinsModeHolder = freeSpinsModeHolder;
            _reSpinsModeHolder = reSpinsModeHolder;
            _selectGameController = selectGameController;
            _responseProvider = responseProvider;
            _startGameResponseProvider = startGameResponseProvider;
            _endPopupController = endPopupController;
            _actionProvider = actionProvider;
            _jackpotController = jackpotController;
            _musicController = musicController;
            _slotStateProvider = slotStateProvider;
        }
    }
}
