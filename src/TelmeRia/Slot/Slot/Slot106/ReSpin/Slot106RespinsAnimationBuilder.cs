/*
 * Drives this slot's respin animations by building the action sequences that the base respins flow
 * plays at each state change. A per-reel flag array is filled while the respin request is handled.
 * It records which respinned reels have collected enough restored icons to count as stuck. The
 * stop-request step reads these flags to skip or build the stop plan, and the end step clears them
 * for the next round. Along the way it shows and hides the character video and the respin info
 * panel, and hands restored icons to the sticky activator.
 */
using Monosyne.Actions;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using static TelmeRia.Core.BaseGame.ActionPlans;
using TelmeRia.Core.BaseGame.GameComponents;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Util.CoroutineManager;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.Slot.Slot106.ReSpin.BigVideo;
using Monosyne.Actions.Interval;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot106.ReSpin
{
    class Slot106RespinsAnimationBuilder : DefaultRespinsAnimationBuilder
    {
        private readonly Slot106RespinsInfo _info;
        private readonly Slot106RespinsBigVideo _video;
        private readonly Slot106RespinsStickyActivator _stickyActivator;
        private readonly RespinsAnimationContext _context;
        private readonly Slot106ReelParams _parameters;
        private readonly Slot106ActionPlanBuilder _planBuilder;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// One flag per respinned reel, shared by the request, stop and end steps. A flag is true
        /// once that reel has collected its required number of restored icons. When every flag is
        /// true, the request and stop steps return empty actions.
        /// </summary>
        private readonly bool[] _stickedReelsCache;


        public Slot106RespinsAnimationBuilder(Slot106ReelParams parameters, Slot106ActionPlanBuilder actionPlanBuilder, RespinsAnimationContext context, Slot106RespinsInfo info, Slot106RespinsBigVideo video,
            Slot106RespinsStickyActivator stickyActivator, IEventAggregator eventAggregator) : base(actionPlanBuilder, context)
        {
            _context = context;
            _info = info;
            _video = video;
            _stickyActivator = stickyActivator;
            _parameters = parameters;
            _planBuilder = actionPlanBuilder;
            _eventAggregator = eventAggregator;
            _stickedReelsCache = new bool[parameters.RespinnedReels.Count];
        }

        public override AbstractIntervalAction RespinsRecoveryAnimation(Core.ReelNetAPI.SpinResponse current)
        {
            // On recovery only the character video is shown again; the flag array is not rebuilt
            // here.
            return new FuncIntervalAction(() => { _video.Show(_parameters.Character); });
        }

        public override AbstractIntervalAction MakeRequestToStopRespinsAnimation(Core.ReelNetAPI.SpinResponse current)
        {
            // Uses the flags left by RespinsToMakeRequestAnimation; with every reel stuck, no stop
            // plan is built.
            if (_stickedReelsCache.All(x => x))
            {
                return new EmptyIntervalAction();
            }

            return _planBuilder.BuildStopRespinPlan(_stickedReelsCache, current.ReSpinCount, current.ViewReels, current.WinLines, _context.ReelsGame.GameConfig.AnticipationConfig, _context.ReelsGame.GameConfig.FreeSpinConfig, _context.GameEnvironment.FreeSpinSoundModel);
        }

        public override AbstractIntervalAction StopToBeginRespinsAnimation(Core.ReelNetAPI.SpinResponse current)
        {
            return new SequenceInterval(
                current.WinLines.Count > 0 ? base.StopToBeginRespinsAnimation(current) : new EmptyIntervalAction(), 
                new FuncIntervalAction(() => { _video.Show(_parameters.Character); } ),
                ActionPlans.Sounds.Stop(_context.GameEnvironment.RegularSpinSoundModel.GetStartSpinSound()));
        }

        public override AbstractIntervalAction StopToRespinsAnimation(Core.ReelNetAPI.SpinResponse current)
        {
            // The PopupIsOpened message goes out when this method builds the action, before the
            // base animation runs.
            _eventAggregator.SendMessageAsync(new SlotEvents.PopupIsOpened(), null);
            return base.StopToRespinsAnimation(current);
        }

        public override AbstractIntervalAction RespinsToMakeRequestAnimation(Core.ReelNetAPI.SpinResponse current)
        {
            var win = current.ViewReels;
            var icons = new List<IconIndex>();

            // Animation indexes for the sticky icons: the current character id plus 13, so Robin
            // (3) gives 16, while a wild at that position uses 20.
            var characterIndex = _parameters.Character + 13;
            var wildIndex = 20;

            if (_context.SpinResult.restoredIconsIndexes != null && _context.SpinResult.restoredIconsIndexes.Count > 0)
            {
                var indexes = _context.SpinResult.restoredIconsIndexes;
                var config = _context.ReelsGame.ReelEngine.ReelConfig;
                // Counts restored icons per respinned reel within this call only, starting from
                // zero each time.
                var uniqueCounter = new int[_parameters.RespinnedReels.Count];
                foreach (var index in indexes)
                {
                    var reelIndex = index % config.ReelCount;
                    var lineIndex = index / config.ReelCount;

                    // Icons on reels past the respinned ones are neither counted nor animated.
                    if (reelIndex < _parameters.RespinnedReels.Count)
                    {
                        // A reel's flag turns true once its count reaches that reel's
                        // RespinnedReels value; for example, reel 0 needs 3, so its third restored
                        // index sets the flag. Reels with no restored index in this call keep the
                        // flag they already had.
                        _stickedReelsCache[reelIndex] = ++uniqueCounter[reelIndex] >= _parameters.RespinnedReels[reelIndex];
                        var animationIndex = win[reelIndex][lineIndex] == Slot106ReelParams.WildId ? wildIndex : characterIndex;
                        icons.Add(new IconIndex(reelIndex, lineIndex, animationIndex, true));
                    }
                }
            }

            // Skips the sticky animation and the start plan entirely when all respinned reels are
            // stuck.
            if (_stickedReelsCache.All(x => x))
            {
                return new EmptyIntervalAction();
            }

            // The wait between starting and stopping the sticky animation equals the duration of
            // one of the character icon's actions.
            var duration = _context.ReelsGame.ReelEngine.IconModel.Icon(_parameters.Character).GetActions()[string.Empty].DurationInMilliseconds;

            return new SequenceInterval(
                new FuncIntervalAction(() =>
                {
                    // Runs when the action plays: shows the respin count, pins the collected icons
                    // and starts their animation before the timed wait.
                    _info.Show(current.ReSpinCount);
                    _stickyActivator.StickOnIcons(icons);
                    _stickyActivator.StartStickyAnimation(characterIndex);
                }),
                new EmptyIntervalAction(duration),
                new FuncIntervalAction(() => { _stickyActivator.StopStickyAnimation(characterIndex); }),
                _planBuilder.BuildStartRespinPlan(_stickedReelsCache, _context.ReelsGame.GameConfig.FreeSpinConfig, _context.GameEnvironment.FreeSpinSoundModel)
            );
        }

        public override AbstractIntervalAction StopToEndRespinsAnimation(SpinResponse current)
        {
            // Captured before the reset, so Hide learns whether this round ended with every reel
            // stuck.
            var skipped = _stickedReelsCache.All(x => x);
            // Clears the flags so the next respin round starts with no reel stuck.
            for (var i = 0; i < _stickedReelsCache.Length; i++)
            {
                _stickedReelsCache[i] = false;
            }

            return new SequenceInterval(
                new FuncIntervalAction(() =>
                {
                    _info.Hide(skipped); 
                    _stickyActivator.ClearIcons();
                }),
                _video.Hide(),
                current.FreeSpins.Count > 0 ? base.StopToEndRespinsAnimation(current) : new EmptyIntervalAction()
              );
        }

    }
}
