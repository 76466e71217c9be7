/*
 * Manages overlay icon controls that stick over respin reels for the regular and giant reel engine
 * groups, and builds the animation sequences that pay out pearl and jackpot wins. Sticking is a
 * pipeline run on each mapping's shared lists: the current spin's sticky indexes fill
 * IconsToStick, filters remove non-pearl icons, icons on other reels and icons already stuck, then
 * controls load, the reel entities beneath are hidden, and the icons are recorded as stuck and
 * just stuck. A single-permit semaphore keeps the async sticking entry points from running their
 * pipelines over each other. Win animations read and clear JustStickedIcons per jackpot zone, and
 * UnStickIcons disposes every overlay and makes all reel entities visible again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Events.RespinEvents;
using TelmeRia.Slot.Slot.Slot252.DataProviders.Mappings;
using TelmeRia.Slot.Slot.Slot252.Extensions;
using TelmeRia.Slot.Slot.Slot252.Popups;
using TelmeRia.Slot.SlotCommon.Slot252;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.StagesBase;
using Slots.Common.Screen;
using Slots.Common.UI;
using Monosyne;
using Slots.Common.Utils;
using Monosyne.Entities;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot252.StickyIcons
{
    internal class Slot252StickyController : ISlot252StickyController
    {
        private readonly Slot252Config _slotConfig;
        private readonly IBetManagerProvider _betManagerProvider;
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ISlot252PopupController _popupController;
        private readonly SlotUiControlFactory _uiControlFactory;
        private readonly IEventAggregator _eventAggregator;
        private readonly IStageHolder _stageHolder;
        private readonly ISlot252MappingsDataProvider _dataProvider;

        /// <summary>
        /// Read on every access, so jackpot wins use the bet that is current when the animation is
        /// built.
        /// </summary>
        private long TotalBet => _betManagerProvider.BetManager.TotalFeatureValue;

        private IReadOnlyList<Slot252ReelEngineMapping> ReelEnginesMappings => _dataProvider.ReelEnginesMappings;

        private IReadOnlyList<Slot252ReelEngineMapping> ReelEnginesGiantMappings => _dataProvider.ReelEnginesGiantMappings;

        private IReadOnlyDictionary<int, IReadOnlyList<Slot252ReelEngineMapping>> ReelEnginesByJackpotMappings => _dataProvider.ReelEnginesByJackpotMappings;

        private IReadOnlyDictionary<int, IReadOnlyList<Slot252ReelEngineMapping>> ReelEnginesByZoneMappings => _dataProvider.ReelEnginesByZoneMappings;

        private IReadOnlyList<Slot252JackpotMapping> JackpotMappings => _dataProvider.JackpotMappings;

        /// <summary>
        /// Pairs of an icon id range and the UI control name loaded for icons in it; GetPearlName
        /// takes the first range that matches, so order matters where ranges overlap.
        /// </summary>
        private readonly List<Tuple<Range, string>> _allPearls = new List<Tuple<Range, string>>();

        /// <summary>
        /// Giant counterparts; the constructor adds four ranges here against five regular ones,
        /// with no giant black pearl entry.
        /// </summary>
        private readonly List<Tuple<Range, string>> _allGiantPearls = new List<Tuple<Range, string>>();

        /// <summary>
        /// Equality used by Except in FilterAlreadyStickedIcons to decide whether a prepared icon
        /// is already stuck.
        /// </summary>
        private readonly Slot252StickedIconComparer _overlayIconsAnimationComparer = new Slot252StickedIconComparer();

        /// <summary>
        /// One multiplier per JackpotProgressiveIds entry, read by position i in
        /// GetWinAnimationsForRegularJackpots, so JackpotMappings must have no more entries than
        /// that id list.
        /// </summary>
        private readonly Lazy<List<long>> _jackpotMultipliers;

        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

        public Slot252StickyController(
            Slot252Config slotConfig,
            IBetManagerProvider betManagerProvider,
            IStartGameResponseProvider startGameResponseProvider,
            IResponseProvider<SpinResponse> responseProvider,
            ISlot252PopupController popupController,
            SlotUiControlFactory uiControlFactory,
            IEventAggregator eventAggregator,
            IStageHolder stageHolder,
            ISlot252MappingsDataProvider dataProvider)
        {
            _slotConfig = slotConfig;
            _betManagerProvider = betManagerProvider;
            _startGameResponseProvider = startGameResponseProvider;
            _responseProvider = responseProvider;
            _popupController = popupController;
            _uiControlFactory = uiControlFactory;
            _eventAggregator = eventAggregator;
            _stageHolder = stageHolder;
            _dataProvider = dataProvider;
            // Deferred so the start game response is read only when a jackpot multiplier is first
            // needed.
            _jackpotMultipliers = new Lazy<List<long>>(GetJackpotMultipliers);
            _allPearls.Add(slotConfig.Respins.WhitePearlIconIds);
            _allPearls.Add(slotConfig.Respins.BlackPearlIconIds);
            _allPearls.Add(slotConfig.Respins.MiniJackpotIconIds);
            _allPearls.Add(slotConfig.Respins.MinorJackpotIconIds);
            _allPearls.Add(slotConfig.Respins.MajorJackpotIconIds);
            _allGiantPearls.Add(slotConfig.Respins.GiantWhitePearlIconIds);
            _allGiantPearls.Add(slotConfig.Respins.GiantMiniJackpotIconIds);
            _allGiantPearls.Add(slotConfig.Respins.GiantMinorJackpotIconIds);
            _allGiantPearls.Add(slotConfig.Respins.GiantMajorJackpotIconIds);
        }

        /// <summary>
        /// Initial multipliers come from the start game response; a jackpot without the checkpoint
        /// gets 1.
        /// </summary>
        private List<long> GetJackpotMultipliers()
        {
            return _slotConfig.Regular.JackpotProgressiveIds
                .Select((x) => GetJackpotMultiplier(_startGameResponseProvider.Response.SpinResponse, x))
                .ToList();
        }

        /// <summary>
        /// Touching Value first builds the list from the start game response if that has not
        /// happened yet; only entries whose jackpot carries the prize checkpoint in the current
        /// spin are overwritten, the rest keep their previous value.
        /// </summary>
        private void UpdateJackpotMultipliers()
        {
            for (var i = 0; i < _slotConfig.Regular.JackpotProgressiveIds.Count; i++)
            {
                var x = _slotConfig.Regular.JackpotProgressiveIds[i];
                if (TryGetJackpotMultiplier(_responseProvider.Current, x, out var mult))
                {
                    _jackpotMultipliers.Value[i] = mult;
                }
            }
        }

        private long GetJackpotMultiplier(SpinResponse response, int jpId)
        {
            var state = response.GetProgressiveState(jpId);
            // The checkpoint value is a double cast to long, so a fraction is dropped: 2.7 becomes
            // 2.
            if (!state.TryGetCheckpoint("COLLECT_TOTAL_BET_MULTIPLIER_TO_CALCULATE_SPIN_RESULT", out var checkpoint))
            {
                return 1;
            }
            return (long)checkpoint.ValueAsDouble();
        }

        /// <summary>
        /// Reads a different checkpoint name from GetJackpotMultiplier and reports whether it was
        /// found instead of falling back silently.
        /// </summary>
        private bool TryGetJackpotMultiplier(SpinResponse response, int jpId, out long mult)
        {
            var state = response.GetProgressiveState(jpId);
            if (state.TryGetCheckpoint("COLLECT_TOTAL_BET_MULTIPLIER_PRIZE", out var checkpoint))
            {
                mult = (long)checkpoint.ValueAsDouble();
                return true;
            }

            mult = 1L;
            return false;
        }

        /// <summary>
        /// Writes the empty icon id into every stopped entity so both reel groups start the respins
        /// blank.
        /// </summary>
        public void SetInitialRespinReels()
        {
            SetInitialRespinReels(ReelEnginesMappings, _slotConfig.Respins.EmptyIconId);
            SetInitialRespinReels(ReelEnginesGiantMappings, _slotConfig.Respins.GiantEmptyIconId);
        }

        private void SetInitialRespinReels(IReadOnlyList<Slot252ReelEngineMapping> mappings, int iconId)
        {
            foreach (var engine in mappings)
            {
                // Component slot holding the icon id that the inner loop writes.
                var index = engine.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
                // The sub-view is used only for its reel and row counts; an entity that
                // GetStopedEntity does not return is skipped by the null check.
                var view = engine.SubViewReelsGetter.Invoke(_responseProvider.Current.ViewReels);
                for (var i = 0; i < view.Count; i++)
                {
                    for (var j = 0; j < view[i].Count; j++)
                    {
                        engine.ReelEngine.GetStopedEntity(i, j)?.Set(index, iconId);
                    }
                }
            }
        }

        /// <summary>
        /// Sticks every pearl from the current spin, regular group first, then giant; being async
        /// void, callers cannot await the end of sticking.
        /// </summary>
        public async void StickAllIcons()
        {
            await _semaphore.WaitAsync();
            PrepareIconsToStick(ReelEnginesMappings);
            // RemoveAll drops what the predicate matches, so removing non-pearls leaves only pearl
            // icons.
            FilterPreparedIcons(ReelEnginesMappings, (x) => !IsPearlIcon(x.Icon.DrawableIndex));
            FilterAlreadyStickedIcons(ReelEnginesMappings);
            await StickPreparedIconsAsync(ReelEnginesMappings, "show");
            AddToJustSticked(ReelEnginesMappings);
            // Runs after each group so icons restored on recovery are not later counted as new
            // wins.
            RemoveJustStickedIconsOnRespinsRecovery();

            PrepareIconsToStick(ReelEnginesGiantMappings);
            FilterPreparedIcons(ReelEnginesGiantMappings, (x) => !IsGiantPearlIcon(x.Icon.DrawableIndex));
            FilterAlreadyStickedIcons(ReelEnginesGiantMappings);
            await StickPreparedIconsAsync(ReelEnginesGiantMappings, "show");
            AddToJustSticked(ReelEnginesGiantMappings);
            RemoveJustStickedIconsOnRespinsRecovery();
            _semaphore.Release();
        }

        /// <summary>
        /// With no previous response the respins are being recovered; zones 0 to N-1, N being the
        /// active zone count, are treated as already resolved, so their just-stuck icons are
        /// cleared. For N = 2 the mappings under keys 0 and 1 are cleared.
        /// </summary>
        private void RemoveJustStickedIconsOnRespinsRecovery()
        {
            if (_responseProvider.Previous == null)
            {
                var recoveredJackpots = _responseProvider.Current.GetActiveGameZone(_slotConfig.Respins.RespinFirstUnLockedZoneId);
                for (var i = 0; i < recoveredJackpots; i++)
                {
                    // Indexing the dictionary throws KeyNotFoundException if a zone key from 0 up
                    // to N-1 is missing.
                    ReelEnginesByJackpotMappings[i].ForEach(x => { x.JustStickedIcons.Clear(); });
                }
            }
        }

        /// <summary>
        /// Sticks pearls landing on one reel with the "anim" state; Icon.Reel is the icon's
        /// position inside its mapping's ViewReelsMappedIndexes, so reel is compared with that
        /// local position.
        /// </summary>
        public async void StickIconsForReel(int reel)
        {
            await _semaphore.WaitAsync();
            PrepareIconsToStick(ReelEnginesMappings);
            FilterPreparedIcons(ReelEnginesMappings, (x) => x.Icon.Reel != reel);
            FilterPreparedIcons(ReelEnginesMappings, (x) => !IsPearlIcon(x.Icon.DrawableIndex));
            FilterAlreadyStickedIcons(ReelEnginesMappings);
            await StickPreparedIconsAsync(ReelEnginesMappings, "anim");
            AddToJustSticked(ReelEnginesMappings);
            _semaphore.Release();
        }

        /// <summary>
        /// Giant-group counterpart of StickIconsForReel, keeping only giant pearls on the given
        /// reel.
        /// </summary>
        public async void StickGiantIconsForReel(int reel)
        {
            await _semaphore.WaitAsync();
            PrepareIconsToStick(ReelEnginesGiantMappings);
            FilterPreparedIcons(ReelEnginesGiantMappings, (x) => x.Icon.Reel != reel);
            FilterPreparedIcons(ReelEnginesGiantMappings, (x) => !IsGiantPearlIcon(x.Icon.DrawableIndex));
            FilterAlreadyStickedIcons(ReelEnginesGiantMappings);
            await StickPreparedIconsAsync(ReelEnginesGiantMappings, "anim");
            AddToJustSticked(ReelEnginesGiantMappings);
            _semaphore.Release();
        }

        /// <summary>
        /// Without a previous response nothing is played, which matches the recovery case cleared
        /// in RemoveJustStickedIconsOnRespinsRecovery.
        /// </summary>
        public AbstractIntervalAction GetShowJackpotWinAnimation()
        {
            if (_responseProvider.Previous == null)
            {
                return new EmptyIntervalAction(0);
            }

            UpdateJackpotMultipliers();
            var animations = new List<AbstractIntervalAction>();
            // Number of zones to pay out; zones 0 up to this count each add, in series, white
            // pearl wins, regular jackpot wins and a mega jackpot win if one is due.
            var jackpotsToProceed = _responseProvider.Current.GetNextGameZoneFeature(_slotConfig.Respins.RespinFirstUnLockedZoneId);
            for (var zone = 0; zone < jackpotsToProceed; zone++)
            {
                var mappings = ReelEnginesByJackpotMappings[zone];
                // The icons are copied out before the clear below, so the animations built here
                // still hold them even though clearing happens at build time, not at play time.
                var icons = mappings.SelectMany(x => x.JustStickedIcons).ToList();
                animations.Add(GetWhitePearlsWinAnimation(icons));
                animations.Add(GetWinAnimationsForRegularJackpots(icons));
                mappings.ForEach(x => { x.JustStickedIcons.Clear(); });
                // The mega jackpot id comes from the zone's position, and
                // GetWinAnimationForMegaJackpot then looks up the mapping group whose key equals
                // that id.
                var megaJackpotId = _slotConfig.Respins.MegaJackpotProgressiveIds[zone];
                var megaJackpotWin = _responseProvider.Current.GetMegaJackpotWin(megaJackpotId, TotalBet);
                if (megaJackpotWin > 0)
                {
                    animations.Add(GetWinAnimationForMegaJackpot(megaJackpotId, megaJackpotWin));
                }
            }

            // Appended after all zones, so the server's win update is requested only once every
            // zone's animation has finished.
            animations.Add(new FuncIntervalAction(() => _eventAggregator.SendMessageAsync<Slot252Events.UpdateRespinWinFromServer>(null)));
            return new SeriesAction(animations);
        }

        /// <summary>
        /// Only white pearls, regular or giant, count; their prices are summed into one Update
        /// played alongside the win animations for the fixed total win duration, then idle
        /// animations play.
        /// </summary>
        private AbstractIntervalAction GetWhitePearlsWinAnimation(List<Slot252StickedIcon> icons)
        {
            var pearls = _slotConfig.Respins.WhitePearlIconIds;
            var giantPearls = _slotConfig.Respins.GiantWhitePearlIconIds;
            var pearlsToAnimation = icons.Where(x => pearls.Item1.Contains(x.Icon.DrawableIndex) || giantPearls.Item1.Contains(x.Icon.DrawableIndex)).ToList();
            if (pearlsToAnimation.Count == 0)
            {
                return new EmptyIntervalAction(0);
            }

            // Example: pearls priced 5 and 10 send Update(15).
            var winAmount = pearlsToAnimation.Select(x => x.Price).Sum();
            var winAnimations = pearlsToAnimation.Select(x => x.IconScene.WinAnimation).ToList();
            var idleAnimations = pearlsToAnimation.Select(x => x.IconScene.IdleAnimation).ToList();
            return new SequenceInterval(
                new ParallelInterval(
                    new DelayAction(_slotConfig.Respins.TotalWinAnimationDuration),
                    new FuncIntervalAction(() => _eventAggregator.SendMessageAsync<Update>(new Update(winAmount))),
                    new ParallelInterval(winAnimations)),
                new ParallelInterval(idleAnimations));
        }

        /// <summary>
        /// Animates every stuck black pearl in the zone, not only just-stuck ones; an unknown zone
        /// or a zone with no black pearls gives an empty action.
        /// </summary>
        public AbstractIntervalAction GetBlackPearlsWinAnimation(int zoneId)
        {
            if (ReelEnginesByZoneMappings.TryGetValue(zoneId, out var mappings))
            {
                var pearlsToAnimation = mappings.SelectMany(x => x.StickedIcons.Where(y => _slotConfig.Respins.BlackPearlIconIds.Item1.Contains(y.Icon.DrawableIndex)));
                if (!pearlsToAnimation.Any())
                {
                    return new EmptyIntervalAction(0);
                }
                var overlayAnimations = pearlsToAnimation.Select(x => x.IconScene.WinAnimation).ToList();
                var idleAnimations = pearlsToAnimation.Select(x => x.IconScene.IdleAnimation).ToList();
                return new SequenceInterval(
                    new ParallelInterval(overlayAnimations),
                    new ParallelInterval(idleAnimations));
            }

            return new EmptyIntervalAction(0);
        }

        /// <summary>
        /// One sub-sequence per JackpotMappings entry in order, each using the multiplier at the
        /// same position.
        /// </summary>
        private AbstractIntervalAction GetWinAnimationsForRegularJackpots(List<Slot252StickedIcon> icons)
        {
            var winAnimations = new List<AbstractIntervalAction>();
            for (var i = 0; i < JackpotMappings.Count; i++)
            {
                var jackpotMapping = JackpotMappings[i];
                winAnimations.Add(GetWinAnimationForJackpot(icons, jackpotMapping.RegularJackpotIcons, jackpotMapping.GiantJackpotIcons, _jackpotMultipliers.Value[i], jackpotMapping.JackpotStateName));
            }
            return new SeriesAction(winAnimations);
        }

        /// <summary>
        /// Matches both the regular and giant icon ranges of one jackpot; with none it returns an
        /// empty action.
        /// </summary>
        private AbstractIntervalAction GetWinAnimationForJackpot(
            List<Slot252StickedIcon> icons,
            Range smallJpIcons,
            Range bigJpIcons,
            long multiplier,
            string jpState)
        {
            var jackpotIcons = icons
                .Where(x => smallJpIcons.Contains(x.Icon.DrawableIndex) || bigJpIcons.Contains(x.Icon.DrawableIndex))
                .ToList();
            if (jackpotIcons.Count == 0)
            {
                return new EmptyIntervalAction(0);
            }

            var jpAnimations = new List<AbstractIntervalAction>();
            // Each icon wins the same amount. Example: TotalBet 100, multiplier 20 and two icons
            // give two popups of 2000 each and then Update(4000).
            var jackpotWin = TotalBet * multiplier;
            var winAnimations = jackpotIcons.Select(x => x.IconScene.WinAnimation).ToList();
            var idleAnimations = jackpotIcons.Select(x => x.IconScene.IdleAnimation).ToList();
            jpAnimations.Add(new ParallelInterval(winAnimations));
            jpAnimations.Add(new ParallelInterval(idleAnimations));
            for (var i = 0; i < jackpotIcons.Count; i++)
            {
                // Each popup starts only when its action runs and is tied to the current stage's
                // cancellation token.
                jpAnimations.Add(new LazyTaskAction((_) => _popupController.ShowJackpotPopupAsync<Slot252RegularJackpotWinPopup>(jackpotWin, jpState), _stageHolder.CurrentStage.StageCancellationToken));
            }
            jpAnimations.Add(new ParallelInterval(
                new DelayAction(_slotConfig.Respins.TotalWinAnimationDuration),
                new FuncIntervalAction(() => _eventAggregator.SendMessageAsync<Update>(new Update(jackpotWin * jackpotIcons.Count)))));

            return new SeriesAction(jpAnimations);
        }

        private AbstractIntervalAction GetWinAnimationForMegaJackpot(int jackpotId, long jackpotWin)
        {
            // First throws InvalidOperationException if no mapping group has this id as its key.
            var mg = ReelEnginesByJackpotMappings.First(x => x.Key == jackpotId);
            // Animates every icon stuck in that group, not only just-stuck ones, before the single
            // popup and Update.
            var winAnimations = mg.Value.SelectMany(x => x.StickedIcons.Select(y => y.IconScene.WinAnimation)).ToList();
            var idleAnimations = mg.Value.SelectMany(x => x.StickedIcons.Select(y => y.IconScene.IdleAnimation)).ToList();
            return new SeriesAction(
                new ParallelInterval(winAnimations),
                new ParallelInterval(idleAnimations),
                new LazyTaskAction((_) => _popupController.ShowJackpotPopupAsync<Slot252MegaJackpotWinPopup>(jackpotWin, "mega_jp"), _stageHolder.CurrentStage.StageCancellationToken),
                new ParallelInterval(
                    new DelayAction(_slotConfig.Respins.TotalWinAnimationDuration),
                    new FuncIntervalAction(() => _eventAggregator.SendMessageAsync<Update>(new Update(jackpotWin)))));
        }

        /// <summary>
        /// A cancelled stage returns before the clear, leaving IconsToStick as it was for the steps
        /// that follow.
        /// </summary>
        private void PrepareIconsToStick(IReadOnlyList<Slot252ReelEngineMapping> mappings)
        {
            var cancellationToken = _stageHolder.CurrentStage.StageCancellationToken;
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            mappings.ForEach((x) => x.IconsToStick.Clear());
            foreach (var stickyIndex in _responseProvider.Current.StickyIndexes)
            {
                // A sticky index is assigned to the first mapping that contains it; indexes
                // outside every mapping are ignored.
                var map = mappings.FirstOrDefault((x) => x.ViewReelsMappedIndexes.Contains(stickyIndex));
                if (map == null)
                {
                    continue;
                }

                // Example: ViewReelsMappedIndexes [4, 9, 14] and sticky index 9 give reel 1, with
                // the icon id taken from row 0 of sub-view reel 1, so each mapped reel is handled
                // as one cell.
                var reel = map.ViewReelsMappedIndexes.IndexOf(stickyIndex);
                var subViewIndex = map.SubViewReelsGetter.Invoke(_responseProvider.Current.ViewReels)[reel][0];
                var icon = new Slot252StickedIcon(new IconIndex(reel, 0, subViewIndex));
                map.IconsToStick.Add(icon);
            }
        }

        private void FilterPreparedIcons(IReadOnlyList<Slot252ReelEngineMapping> mappings, Predicate<Slot252StickedIcon> match)
        {
            foreach (var mapping in mappings)
            {
                mapping.IconsToStick.RemoveAll(match);
            }
        }

        /// <summary>
        /// Except returns distinct items, so besides already-stuck icons it also drops duplicates;
        /// the list is rebuilt only when the count changed.
        /// </summary>
        private void FilterAlreadyStickedIcons(IReadOnlyList<Slot252ReelEngineMapping> mappings)
        {
            foreach (var mapping in mappings)
            {
                var filteredIcons = mapping.IconsToStick.Except(mapping.StickedIcons, _overlayIconsAnimationComparer).ToList();
                if (filteredIcons.Count != mapping.IconsToStick.Count)
                {
                    mapping.IconsToStick.Clear();
                    mapping.IconsToStick.AddRange(filteredIcons);
                }
            }
        }

        /// <summary>
        /// Hiding and adding to StickedIcons happen at once, while each control loads later inside
        /// its task, so a stuck icon's IconScene and Price are unset until the returned task ends.
        /// </summary>
        private Task StickPreparedIconsAsync(IReadOnlyList<Slot252ReelEngineMapping> mappings, string state)
        {
            var loadingTasks = new List<Func<Task>>();
            foreach (var mapping in mappings)
            {
                foreach (var icon in mapping.IconsToStick)
                {
                    // Resolved before the task is created, so an id with no pearl range throws
                    // here rather than inside WhenAll.
                    var pearlName = GetPearlName(icon.Icon.DrawableIndex);
                    // Stored as delegates and started together by WhenAll at the end, so every
                    // control loads at the same time.
                    loadingTasks.Add(async () =>
                    {
                        icon.IconScene = await LoadStickyObjectAsync<Slot252StickyIconUiControl>(pearlName, mapping, icon.Icon.Reel);
                        // Switching to "default" first resets the control before the requested
                        // state is applied.
                        icon.IconScene.SetState("default");
                        icon.IconScene.SetState(state);
                        var price = GetIconPrice(icon.Icon.DrawableIndex);
                        icon.Price = price;
                        icon.IconScene.SetPrice(price);
                    });
                }
                HideEntities(mapping.ReelEngine, mapping.IconsToStick);
                mapping.StickedIcons.AddRange(mapping.IconsToStick);
            }

            return Task.WhenAll(loadingTasks.Select((x) => x()));
        }

        /// <summary>
        /// IconsToStick still holds this round's icons after sticking, and they pile up in
        /// JustStickedIcons until the win animation or recovery clears them.
        /// </summary>
        private void AddToJustSticked(IReadOnlyList<Slot252ReelEngineMapping> mappings)
        {
            foreach (var mapping in mappings)
            {
                mapping.JustStickedIcons.AddRange(mapping.IconsToStick);
            }
        }

        /// <summary>
        /// Column times symbol width and row times symbol height; for 200x150 symbols, reel 3 and
        /// row 0 give (600, 0).
        /// </summary>
        protected Vector2D GetPositionInReels(ReelEngine engine, int reelIndex, int lineIndex)
        {
            return new Vector2D(engine.ReelConfig.SymbolSize.X * reelIndex,
                engine.ReelConfig.SymbolSize.Y * lineIndex);
        }

        private bool IsPearlIcon(int iconId)
        {
            return _allPearls.Any(x => x.Item1.Contains(iconId));
        }

        private bool IsGiantPearlIcon(int iconId)
        {
            return _allGiantPearls.Any(x => x.Item1.Contains(iconId));
        }

        /// <summary>
        /// Regular ranges are searched before giant ones; when neither matches, the
        /// InvalidOperationException from First is rethrown with the icon id in the message.
        /// </summary>
        private string GetPearlName(int iconId)
        {
            try
            {
                var pearl = _allPearls.FirstOrDefault(x => x.Item1.Contains(iconId));
                return pearl != null ? pearl.Item2 : _allGiantPearls.First(x => x.Item1.Contains(iconId)).Item2;
            }
            catch (InvalidOperationException)
            {
                throw new InvalidOperationException($"There is no pearl icon with id: {iconId}!");
            }
        }

        /// <summary>
        /// The control is positioned at row 0 of its reel and added to the mapping's sticky holder,
        /// which owns it until UnStickIcons disposes it.
        /// </summary>
        private async Task<T> LoadStickyObjectAsync<T>(string pearlName, Slot252ReelEngineMapping mapping, int reelIndex) where T : UiControl
        {
            var control = await _uiControlFactory.CreateAndInitializeAsync<T>(pearlName);
            control.TransformModel.Position = GetPositionInReels(mapping.ReelEngine, reelIndex, 0);
            mapping.StickyHolder.AddChild(control);
            return control;
        }

        /// <summary>
        /// Uses FeatureValue, not TotalFeatureValue as jackpots do; example: first prize 3 and
        /// feature value 50 give 150, and an id missing from the paytable gives 0.
        /// </summary>
        private double GetIconPrice(int iconId)
        {
            if (_startGameResponseProvider.Response.Paytable.TryGetValue(iconId, out var paytableValue))
            {
                return paytableValue.Prizes.First() * _betManagerProvider.BetManager.FeatureValue;
            }

            return 0;
        }

        private void HideEntities(ReelEngine engine, List<Slot252StickedIcon> icons)
        {
            foreach (var icon in icons)
            {
                // Only row 0 is hidden, matching the single-row icons built in
                // PrepareIconsToStick; a missing entity is skipped.
                var entity = engine.GetForceStopedEntity(icon.Icon.Reel, 0);
                if (entity != null)
                {
                    engine.SetVisible(entity, false);
                }
            }
        }

        /// <summary>
        /// Every entity is made visible, not only the ones HideEntities hid.
        /// </summary>
        private void ShowAllEntities(IReadOnlyList<Slot252ReelEngineMapping> mappings)
        {
            foreach (var mapping in mappings)
            {
                foreach (var entity in mapping.ReelEngine.EntitiesEngine.GetAllEntities().Array)
                {
                    mapping.ReelEngine.SetVisible(entity, true);
                }
            }
        }

        /// <summary>
        /// Controls are disposed before the lists are cleared, because clearing first would drop
        /// the only references to them.
        /// </summary>
        private void UnStickIcons(IReadOnlyList<Slot252ReelEngineMapping> mappings)
        {
            mappings.ForEach(x => { x.StickedIcons.ForEach(y => y.IconScene.RemoveFromParentAndDispose()); });
            mappings.ForEach(x => { x.StickedIcons.Clear(); });
            mappings.ForEach(x => { x.IconsToStick.Clear(); });
            mappings.ForEach(x => { x.JustStickedIcons.Clear(); });
        }

        /// <summary>
        /// Clears both groups and restores entity visibility; it does not take the semaphore that
        /// the sticking methods use.
        /// </summary>
        public void UnStickIcons()
        {
            UnStickIcons(ReelEnginesMappings);
            UnStickIcons(ReelEnginesGiantMappings);
            ShowAllEntities(ReelEnginesMappings);
            ShowAllEntities(ReelEnginesGiantMappings);
        }
    }
}
