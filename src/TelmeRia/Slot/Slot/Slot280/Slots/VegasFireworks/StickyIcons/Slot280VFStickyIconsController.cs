/*
 * Keeps the set of stuck chip positions for the VF respin bonus and turns it into sticky visuals,
 * firework explosions and the chip win. StickIconsAsync fills the set from the current response's
 * sticky indexes, while StickNewIconsAsync adds only those that were not sticky in the previous
 * response. Both start all sticky icon creations on the control at once and return a task that
 * completes when all of them have finished. _stickedIcons is the shared state: explosions and the
 * win action read it, and UnstickIcons empties it together with the control. Without that call,
 * entries carry over into the next bonus.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot280.Config.Icons.Slot4;
using TelmeRia.Slot.Slot.Slot280.ReSpins;
using Monosyne;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot280.Slots.VegasFireworks.StickyIcons
{
    internal class Slot280VFStickyIconsController : ISlot280VFStickyIconsController
    {
        private readonly IFramePulse _framePulse;
        private readonly ISlot280VFStickyControl _stickyControl;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot280ViewReelsExtractor _viewReelsExtractor;
        private readonly ISlot280Slot4IconsConfig _iconsConfig;
        private readonly Slot280VFChipsInfoProvider _chipsInfoProvider;
        private readonly Slot280VFChipsActionProvider _chipsActionProvider;
        private readonly Slot280VFFireworksController _fireworksController;

        /// <summary>
        /// Recomputed from the current response on every read, so StickIconsAsync takes a local
        /// copy instead of reading it inside the loop.
        /// </summary>
        private List<List<int>> ViewReels
        {
            get
            {
                return _viewReelsExtractor.ExtractViewReels(_responseProvider.Current);
            }
        }

        /// <summary>
        /// Maps a position index to its chip value. A position keeps the first value added for it
        /// and is removed only by UnstickIcons.
        /// </summary>
        private readonly IDictionary<int, double> _stickedIcons = new Dictionary<int, double>();

        public Slot280VFStickyIconsController(
            IFramePulse framePulse,
            ISlot280VFStickyControl stickyControl,
            IResponseProvider<SpinResponse> responseProvider,
            Slot280ViewReelsExtractor viewReelsExtractor,
            ISlot280Slot4IconsConfig iconsConfig,
            Slot280VFChipsInfoProvider chipsInfoProvider,
            Slot280VFChipsActionProvider chipsActionProvider,
            Slot280VFFireworksController fireworksController)
        {
            _framePulse = framePulse;
            _stickyControl = stickyControl;
            _responseProvider = responseProvider;
            _viewReelsExtractor = viewReelsExtractor;
            _iconsConfig = iconsConfig;
            _chipsInfoProvider = chipsInfoProvider;
            _chipsActionProvider = chipsActionProvider;
            _fireworksController = fireworksController;
        }

        /// <summary>
        /// Sticks every chip position the current response marks sticky. It is used when the bonus
        /// starts and on recovery, where the whole sticky set has to be redrawn at once.
        /// </summary>
        public Task StickIconsAsync(CancellationToken token)
        {
            var tasks = new List<Task>();

            var viewReels = ViewReels;
            // Positions that the info provider reports as updated are passed to the sticky control
            // with the updated flag set.
            var updatedChips = _chipsInfoProvider.GetUpdatedChips();

            foreach (var stickyIndex in _responseProvider.Current.StickyIndexes)
            {
                var chipIsUpdated = updatedChips.Contains(stickyIndex);

                // The icon id at the sticky position comes from the view reels; the chip value and
                // jackpot id are both derived from that id.
                var drawableIndex = viewReels.GetIndex(stickyIndex).DrawableIndex;
                // Fireworks icons are never stuck as chips and never enter the payout map.
                if (_iconsConfig.FireworksIconsIds.Contains(drawableIndex))
                {
                    continue;
                }
                var value = _chipsInfoProvider.GetChipValue(drawableIndex);
                var jackpotId = _chipsInfoProvider.GetJackpotId(drawableIndex);

                // Every creation is started before any is awaited. WhenAll then completes when all
                // have finished, or at once if nothing was stuck.
                var task = _stickyControl.CreateStickyIconAsync(stickyIndex, value, false, jackpotId, chipIsUpdated, token);
                tasks.Add(task);

                // The guard keeps Dictionary.Add from throwing when a position is already in the
                // set, for example when a recovered position is stuck again.
                if (!_stickedIcons.ContainsKey(stickyIndex))
                {
                    _stickedIcons.Add(stickyIndex, value);
                }
            }

            return Task.WhenAll(tasks);
        }

        public Task StickNewIconsAsync(CancellationToken token)
        {
            var tasks = new List<Task>();

            var currentResponse = _responseProvider.Current;
            var previousResponse = _responseProvider.Previous;

            // Except yields the current positions that were not in the previous list, without
            // duplicates. For example, current 3,7,9 and previous 3 give 7,9.
            var newStickyIndexes = currentResponse.StickyIndexes.Except(previousResponse.StickyIndexes).ToList();

            foreach (var stickyIndex in newStickyIndexes)
            {
                // Here the icon id comes from the response by position rather than from the view
                // reels, and the updated flag is always false.
                var iconIndex = currentResponse.GetIconByPosition(stickyIndex);
                if (!_iconsConfig.FireworksIconsIds.Contains(iconIndex))
                {
                    var value = _chipsInfoProvider.GetChipValue(iconIndex);
                    var jackpotId = _chipsInfoProvider.GetJackpotId(iconIndex);

                    var task = _stickyControl.CreateStickyIconAsync(stickyIndex, value, false, jackpotId, false, token);
                    tasks.Add(task);

                    if (!_stickedIcons.ContainsKey(stickyIndex))
                    {
                        _stickedIcons.Add(stickyIndex, value);
                    }
                }
            }

            // The count includes new fireworks positions that created no sticky icon, so those
            // alone still trigger the landing sound.
            if (newStickyIndexes.Count > 0)
            {
                _stickyControl.PlayLandingSound();
            }

            return Task.WhenAll(tasks);
        }

        public Task PrepareFireworksAsync(CancellationToken token)
        {
            return _fireworksController.PrepareFireworksAsync(token);
        }

        public void ShowFireworks()
        {
            _fireworksController.ShowFireworks();
        }

        public Task ShowExplosionsAsync(CancellationToken token)
        {
            // Passes the live sticked map, so the explosions cover chips added by both stick
            // methods.
            return _fireworksController.ShowExplosionsAsync(_stickedIcons, token);
        }

        public Task WinAsync(CancellationToken token)
        {
            // The win action is built from the sticked chips and freshly extracted view reels,
            // then run on the frame pulse.
            var action = _chipsActionProvider.GetWinAction(_stickedIcons, ViewReels);
            return _framePulse.StartActionAsync(action, token);
        }

        public void UnstickIcons()
        {
            // The control and the map are reset together, so the next StickIconsAsync starts from
            // an empty set.
            _stickyControl.ResetAll();
            _stickedIcons.Clear();
        }
    }
}
