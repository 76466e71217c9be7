/*
 * Turns spin responses into sticky coin icons and builds the coin payout animation. Current and
 * previous responses come from the response provider. Coin values come from the values provider,
 * keyed by drawable index, and all drawing goes through the sticky UI control. Restoring draws
 * every sticky position without animation, while showing animates only positions that became
 * sticky since the previous response. GetWinAction plays each sticky icon's win animation in
 * parallel with the win sound, then flies the coins one by one in position order, raising the
 * footer total after each.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot253.Footer;
using TelmeRia.Slot.Slot.Slot253.Respin;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot253.Sticky
{
    class Slot253StickyIconsController : IStickyIconsController
    {
        private readonly Slot253Config _config;
        private readonly ITotalWinController _footer;
        private readonly IStickyUiControl _stickyControl;
        private readonly ICoinsValuesProvider _valuesProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot253StickyIconsController(
            IStickyUiControl stickyControl,
            IResponseProvider<SpinResponse> responseProvider,
            ICoinsValuesProvider valuesProvider,
            ITotalWinController footer, Slot253Config config)
        {
            _config = config;
            _footer = footer;
            _stickyControl = stickyControl;
            _valuesProvider = valuesProvider;
            _responseProvider = responseProvider;
        }

        public void Initialize()
        {
            _stickyControl.Initialize();
        }

        public void PrepareFlyIcons()
        {
            _stickyControl.PrepareStickyIcons(_config.CoinsPositions);
        }

        public void ShowStickyIcons()
        {
            SetStickyIconsAnimated(_responseProvider.Current, _responseProvider.Previous);
        }

        public void RestoreStickyIcons()
        {
            SetStickyIcons(_responseProvider.Current);
        }

        public void UnstickIcons()
        {
            _stickyControl.ResetAll();
        }

        private void SetStickyIcons(SpinResponse response)
        {
            // Positions held by dynamic icons are skipped, so only the other sticky positions get
            // an icon. The double flag comes from the config id list.
            var dynamicIcons = response.GetDynamicIcons();
            foreach (var position in response.StickyIndexes)
            {
                if (!dynamicIcons.Any(x => x.position == position))
                {
                    var id = response.ViewReels.GetIndex(position).DrawableIndex;
                    var value = _valuesProvider.GetValue(id);
                    var isDouble = _config.DoubleIconIds.Contains(id);
                    _stickyControl.SetStickyIcon(position, value, false, isDouble);
                }
            }
        }

        private void SetStickyIconsAnimated(SpinResponse current, SpinResponse previous)
        {
            // Example: previous sticky {3,7} and current {3,7,9,12} with a dynamic icon at 12 give
            // a difference of {9}, so only position 9 animates.
            var dynamicIndexes = current.GetDynamicIcons().Select(x => x.position);
            // ToList evaluates the query once, so the Count check after the loop uses the same set
            // that was drawn.
            var difference = current.StickyIndexes.Except(previous.StickyIndexes).Except(dynamicIndexes).ToList();
            foreach (var position in difference)
            {
                var id = current.ViewReels.GetIndex(position).DrawableIndex;
                var value = _valuesProvider.GetValue(id);
                // Animated icons are always passed as not doubled here, unlike in SetStickyIcons.
                _stickyControl.SetStickyIcon(position, value, true, false);
            }

            // The landing sound plays once per call, and only when at least one new icon was
            // placed.
            if (difference.Count > 0) _stickyControl.PlayLandingSound();
        }

        public AbstractIntervalAction GetWinAction()
        {
            // A null or empty sticky list yields a zero-length action, so callers can still put
            // the result in a sequence.
            if (_responseProvider.Current.StickyIndexes.IsNullOrEmpty()) return new EmptyIntervalAction(0f);
            // The total starts from the previous response's FreeSpinsAmount. Example: 100 with
            // coins of 20 and 50 sets the footer to 120, then 170.
            var win = _responseProvider.Previous.FreeSpinsAmount;
            var stickyActions = new List<AbstractIntervalAction>();
            var parallelActions = new List<AbstractIntervalAction>();
            // Sorts the current response's list in place, so coins fly from the lowest position up
            // and the response stays sorted afterwards.
            _responseProvider.Current.StickyIndexes.Sort();
            foreach (var position in _responseProvider.Current.StickyIndexes)
            {
                var id = _responseProvider.Current.GetIconByPosition(position);
                var value = _valuesProvider.GetValue(id);
                win += value;
                // Copied inside the loop so each deferred footer update shows its own running
                // total, truncated to long.
                var currentTotalWin = (long) win;
                var setWin = new FuncIntervalAction(() =>
                {
                    _footer.SetTotalWin(currentTotalWin);
                });
                parallelActions.Add(_stickyControl.GetWinAction(position));
                stickyActions.Add(new SequenceInterval(
                        _stickyControl.GetFlyAction(position, value),
                        setWin)
                );
            }
            parallelActions.Add(_stickyControl.GetWinSound());
            // All win animations and the sound finish together before the first coin flies.
            return new SequenceInterval(new ParallelInterval(parallelActions), new SequenceInterval(stickyActions));
        }
    }
}
