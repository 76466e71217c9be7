/*
 * Builds, prices and shows the sticky icons of the respin engines from the current spin response.
 * Each sticky index in the response becomes a Slot264StickedIcon in its engine mapping's
 * IconsToStick list. The icon's price then comes from icon transfer messages, dynamic icon
 * messages or the paytable, and the loader attaches scene objects to the icon. As reels stop,
 * icons are shown reel by reel and added to StickedIcons, which the finish animation and the next
 * preparation pass read. UnStickIcons empties both lists. Loading must finish before icons are
 * shown, because ShowStickyIcons throws for an icon that has no sticky scene.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.EasyCoroutine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds.Loops;
using TelmeRia.Shared;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Shared.Slot.SlotCommon.Slot264;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot264.Engine;
using TelmeRia.Slot.Slot.Slot264.Mapping;
using TelmeRia.Slot.Slot.Slot264.StickyIcons.StickyLoader;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine.Features;
using Slots.Common.StagesBase;
using Slots.Common.Utils;
using Slots.Common.Utils.Machines;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot264.StickyIcons
{
    internal class Slot264StickyController : ISlot264StickyController
    {
        private readonly Slot264Config _slotConfig;
        private readonly IBetManagerProvider _betManagerProvider;
        private readonly IStartGameResponseProvider _startGameResponseProvider;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ISlot264StickyLoader _stickyLoader;
        private readonly IStageHolder _stageHolder;
        private readonly ISlot264MappingDataProvider _dataProvider;
        /// <summary>
        /// The sound lookups by id in the sound scene run on the first use of Value, not in the
        /// constructor.
        /// </summary>
        private readonly Lazy<SoundPlayerNode> _iconFlySound;
        private readonly Lazy<SoundPlayerNode> _iconLandingSound;
        private readonly Lazy<SoundPlayerNode> _iconWinSound;

        /// <summary>
        /// Positions that appear both as a transfer source and as a transfer destination.
        /// SetIconsPriceBeforeFlying clears and refills this list on every call.
        /// </summary>
        private readonly List<int> _pairIconIndexList = new List<int>();
        private Slot264StartFlyingAnimationProvider _startFlyAnimationProvider;
        private IReadOnlyList<Slot264ReelEngineMapping> ReelEnginesMappings => _dataProvider.ReelEnginesMappings;
        private AbstractIntervalAction PlayIconFlySound => _iconFlySound.Value.GetPlaySoundAnimation();
        private AbstractIntervalAction PlayIconWinSound => _iconWinSound.Value.GetPlaySoundAnimation();

        public Slot264StickyController(Slot264Config slotConfig,
            IBetManagerProvider betManagerProvider,
            IStartGameResponseProvider startGameResponseProvider,
            IResponseProvider<SpinResponse> responseProvider,
            IStageHolder stageHolder,
            ISlot264MappingDataProvider dataProvider,
            ISlotSceneProvider slotSceneProvider,
            ISlot264StickyLoader stickyLoader)
        {
            _slotConfig = slotConfig;
            _betManagerProvider = betManagerProvider;
            _startGameResponseProvider = startGameResponseProvider;
            _responseProvider = responseProvider;
            _stageHolder = stageHolder;
            _dataProvider = dataProvider;
            _stickyLoader = stickyLoader;
            _iconFlySound = new Lazy<SoundPlayerNode>(() => slotSceneProvider.SoundScene.FindById<AbstractNode>("sticky_icon_fly_sound").GetSound());
            _iconLandingSound = new Lazy<SoundPlayerNode>(() => slotSceneProvider.SoundScene.FindById<AbstractNode>("sticky_icon_landing_sound").GetSound());
            _iconWinSound = new Lazy<SoundPlayerNode>(() => slotSceneProvider.SoundScene.FindById<AbstractNode>("sticky_icon_win_sound").GetSound());
        }

        /// <summary>
        /// With at least one TRANSFER_ICONS_ON_GAME_FIELD value, prices and visibility come from
        /// the transfer messages. Otherwise they come from dynamic icons and the paytable. This is
        /// the only load that passes true for shadow loading.
        /// </summary>
        public Task LoadAllStickyIcons()
        {
            var transferIconsMessages = _responseProvider.Current.GetFeatureValues<TransferIconsFeature>("TRANSFER_ICONS_ON_GAME_FIELD");
            // IconsToStick is rebuilt first because both pricing steps look icons up in it.
            PrepareIconsToStick(ReelEnginesMappings);
            if (transferIconsMessages.Count > 0)
            {
                SetIconsPriceBeforeFlying(ReelEnginesMappings, transferIconsMessages);
            }
            else
            {
                RestoreIconPrices(ReelEnginesMappings);
            }
            return LoadStickyIcons(ReelEnginesMappings, true);
        }

        public void ShowAllStickyIcons()
        {
            ShowStickyIcons(ReelEnginesMappings);
        }

        /// <summary>
        /// Gives each icon to stick its combined jackpot ids and its price, matching icons to
        /// TRANSFER_DYNAMIC_ICON messages by their position on the game field.
        /// </summary>
        private void RestoreIconPrices(IReadOnlyList<Slot264ReelEngineMapping> mappings)
        {
            var transferDynamicIconMessages = _responseProvider.Current.GetFeatureValues<TransferDynamicIcon>("TRANSFER_DYNAMIC_ICON");
            foreach (var mapping in mappings)
            {
                foreach (var icon in mapping.IconsToStick)
                {
                    var iconPosition = FindIconPositionOnGameField(mapping.EngineIndex, icon.Icon.Reel);
                    var transferDynamicIcon = transferDynamicIconMessages.SafeGetFirstOrDefault(i => i.DynamicIcon.position == iconPosition);
                    if (transferDynamicIcon?.CombinedIconsIds.Count > 0)
                    {
                        // A single combined id marks a single jackpot. Exactly two ids later send
                        // ShowStickyIcons to the combined state.
                        if (transferDynamicIcon.CombinedIconsIds.Count == 1)
                        {
                            icon.IsSingleJackpot = true;
                        }
                        // The list is sorted ascending, so the drawable becomes the smallest id.
                        // For example, ids 12 and 9 give the list 9, 12 and drawable 9.
                        icon.CombinedIconsList = transferDynamicIcon.CombinedIconsIds.OrderBy(i => i).ToList();
                        icon.Icon.DrawableIndex = icon.CombinedIconsList.First();
                    }
                    var transferDynamicIconPositions = transferDynamicIconMessages.Select(i => i.DynamicIcon.position).ToList();
                    var price = GetIconPriceFromPayTable(icon.Icon.DrawableIndex);
                    // A paytable price of 0 means the paytable gave no price. The price then falls
                    // back to the dynamic icon value at this position times the feature value, or
                    // to 0 when no dynamic icon sits there.
                    if (price == 0)
                    {
                        price = transferDynamicIconPositions.Contains(iconPosition) ? transferDynamicIconMessages.First(i => i.DynamicIcon.position == iconPosition).DynamicIcon.value : 0;
                        price *= _betManagerProvider.BetManager.FeatureValue;
                    }
                    SetPriceForIcon(icon, price);
                    icon.Price = price;
                }
            }
        }

        /// <summary>
        /// Loads icons without transfer data: prices come only from dynamic icons and the paytable,
        /// and no shadows are requested.
        /// </summary>
        public Task LoadStickyIcons()
        {
            PrepareIconsToStick(ReelEnginesMappings);
            RestoreIconPrices(ReelEnginesMappings);
            return LoadStickyIcons(ReelEnginesMappings);
        }

        /// <summary>
        /// Called as a respin reel stops. Icons on this reel index are shown in every engine
        /// mapping.
        /// </summary>
        public void StickIconsForReel(int reel)
        {
            ShowStickyIcons(ReelEnginesMappings, true, reel);
        }

        /// <summary>
        /// Takes the TransferIconsMessages of the first feature value only, and throws when they
        /// are null. Example: for messages 3→7 and 7→9, position 7 is both a source and a
        /// destination, so it goes into the pair list.
        /// </summary>
        private void SetIconsPriceBeforeFlying(IReadOnlyList<Slot264ReelEngineMapping> mappings, IList<TransferIconsFeature> transferMessage)
        {
            _pairIconIndexList.Clear();
            var transferIconMessages = transferMessage.First().TransferIconsMessages;
            if (transferIconMessages == null)
            {
                throw new InvalidOperationException("Server has not provided TransferIconsMessages");
            }
            var sourceIconsIndexes = transferIconMessages.Select(i => i.SourcePosition);
            var destinationIconsIndexes = transferIconMessages.Select(i => i.DestinationPosition);
            foreach (var sourceIndex in sourceIconsIndexes)
            {
                if (destinationIconsIndexes.Contains(sourceIndex))
                {
                    _pairIconIndexList.Add(sourceIndex);
                }
            }
            // Messages are applied in order, so when several messages touch one icon, the values
            // from the later message remain.
            foreach (var transferIconMessage in transferIconMessages)
            {
                var sourceIcon = GetIcon(transferIconMessage.SourcePosition);
                var destinationIcon = GetIcon(transferIconMessage.DestinationPosition);
                long price = transferIconMessage.PayValue * _betManagerProvider.BetManager.FeatureValue;
                var visible = false;
                // A paired source gets HasPair and its paytable price, and the destination stays
                // visible. Otherwise the destination takes PayValue times the feature value and is
                // hidden. In both cases the source gets the price.
                if (_pairIconIndexList.Contains(transferIconMessage.SourcePosition))
                {
                    MatchPairIcons(sourceIcon);
                    visible = true;
                    price = (long)GetIconPriceFromPayTable(sourceIcon.Icon.DrawableIndex);
                }
                else
                {
                    SetPriceForIcon(destinationIcon, price);
                }
                SetPriceForIcon(sourceIcon, price);
                SetVisibleForIcon(destinationIcon, visible);
            }
        }

        /// <summary>
        /// First throws InvalidOperationException when no mapping or icon matches, so the position
        /// must be one of the current sticky indexes.
        /// </summary>
        private Slot264StickedIcon GetIcon(int iconIndex)
        {
            var mappingIndex = GetMappingIndex(iconIndex, out var reel);
            return ReelEnginesMappings.First(i => i.EngineIndex == mappingIndex)
                .IconsToStick.First(i => i.Icon.Reel == reel);
        }

        private void MatchPairIcons(Slot264StickedIcon icon)
        {
            icon.HasPair = true;
        }

        private void SetPriceForIcon(Slot264StickedIcon icon, double price)
        {
            icon.Price = price;
        }

        private void SetVisibleForIcon(Slot264StickedIcon icon, bool visible)
        {
            icon.IsVisible = visible;
        }

        /// <summary>
        /// Rebuilds IconsToStick for every mapping from the response's sticky indexes.
        /// </summary>
        private void PrepareIconsToStick(IReadOnlyList<Slot264ReelEngineMapping> mappings)
        {
            mappings.ForEach(x => x.IconsToStick.Clear());
            foreach (var stickyIndex in _responseProvider.Current.StickyIndexes)
            {
                var mappingIndex = GetMappingIndex(stickyIndex, out var reel);
                var mapping = mappings.First(i => i.EngineIndex == mappingIndex);
                // A reel that already holds a stuck icon in this engine is skipped, so the icon
                // from an earlier show is not added again.
                if (mapping != null && !mapping.StickedIcons.Any(i => i.Icon.Reel == reel))
                {
                    var iconDrawableIndex = mapping.SubViewReelsGetter(_responseProvider.Current.ViewReels)[reel][0];
                    var icon = new Slot264StickedIcon(new IconIndex(reel, 0, iconDrawableIndex, true));
                    // A drawable listed in IconJackpotIds is marked as a single jackpot at once.
                    // RestoreIconPrices may also set this mark from combined ids.
                    if (_slotConfig.JackpotIconsConfig.IconJackpotIds.Contains(iconDrawableIndex))
                    {
                        icon.IsSingleJackpot = true;
                    }
                    mapping.IconsToStick.Add(icon);
                }
            }
        }

        private Task LoadStickyIcons(IReadOnlyList<Slot264ReelEngineMapping> mappings, bool isShadowsLoading = false)
        {
            return _stickyLoader.LoadStickyObjectsAsync<Slot264StickyIconUiControl>(mappings, isShadowsLoading);
        }

        /// <summary>
        /// Applies jackpot text, price and state to each loaded icon, optionally only for one reel,
        /// then appends the mapping's IconsToStick to StickedIcons.
        /// </summary>
        private void ShowStickyIcons(IReadOnlyList<Slot264ReelEngineMapping> mappings, bool isStickForReel = false, int reel = 0)
        {
            // Once the current stage is cancelled, nothing is shown or appended.
            if (_stageHolder.CurrentStage.StageCancellationToken.IsCancellationRequested)
                return;
            foreach (var slot264ReelEngineMapping in mappings)
            {
                foreach (var iconsToStick in slot264ReelEngineMapping.IconsToStick)
                {
                    if (isStickForReel && reel != iconsToStick.Icon.Reel)
                        continue;
                    if (iconsToStick.StickyIconScene == null)
                    {
                        throw new InvalidOperationException(@"Lack of time to upload object");
                    }
                    if (iconsToStick.IsSingleJackpot)
                    {
                        SetJackpotObjectState(iconsToStick, iconsToStick.Icon.DrawableIndex);
                    }
                    SetIconObjectPrice(iconsToStick, iconsToStick.Price);
                    // The checks run in order: two combined ids give the combined state; a hidden
                    // icon only hides its flying scene; a visible one goes idle and plays the
                    // landing sound.
                    if (iconsToStick.CombinedIconsList?.Count == 2)
                    {
                        SetCombinedIconState(iconsToStick);
                    }
                    else if (!iconsToStick.IsVisible)
                    {
                        if (iconsToStick.FlyingIconScene != null)
                        {
                            iconsToStick.FlyingIconScene.Visible = false;
                        }
                    }
                    else
                    {
                        iconsToStick.StickyIconScene.SetState("idle");
                        _iconLandingSound.Value.PlaySound();
                    }
                }
                slot264ReelEngineMapping.StickedIcons.AddRange(slot264ReelEngineMapping.IconsToStick);
            }
        }

        /// <summary>
        /// Reads the first and last entries of the sorted combined list. Each one that is a jackpot
        /// id writes its jackpot number to the upper or lower text, and then the icon switches to
        /// idle_2.
        /// </summary>
        private void SetCombinedIconState(Slot264StickedIcon icon)
        {
            var jackpotFirstDrawableIndex = icon.CombinedIconsList.First();
            var jackpotLastDrawableIndex = icon.CombinedIconsList.Last();
            var isFirst = _slotConfig.JackpotIconsConfig.IconJackpotIds.Contains(jackpotFirstDrawableIndex);
            var isLast = _slotConfig.JackpotIconsConfig.IconJackpotIds.Contains(jackpotLastDrawableIndex);
            if (isFirst)
            {
                icon.StickyIconScene.SetIconUpperValue(GetJackpotId(jackpotFirstDrawableIndex).ToString());
            }
            if (isLast)
            {
                icon.StickyIconScene.SetIconLowerValue(GetJackpotId(jackpotLastDrawableIndex).ToString());
            }
            icon.StickyIconScene.SetState("idle_2");
        }

        private void SetJackpotObjectState(Slot264StickedIcon icon, int jackpotDrawableIndex)
        {
            var jackpotId = GetJackpotId(jackpotDrawableIndex);
            icon.StickyIconScene.SetIconValue(jackpotId.ToString());
            icon.FlyingIconScene?.SetIconValue(jackpotId.ToString());
        }

        /// <summary>
        /// The jackpot number is the zero-based position of the drawable in IconJackpotIds; for
        /// example, the third configured id gives 2.
        /// </summary>
        private int GetJackpotId(int jackpotDrawableIndex)
        {
            return _slotConfig.JackpotIconsConfig.IconJackpotIds.IndexOf(jackpotDrawableIndex);
        }

        /// <summary>
        /// A new provider is built from the current mappings on each call and kept until
        /// UnStickIcons clears it.
        /// </summary>
        public AbstractIntervalAction GetStartAnimation()
        {
            _startFlyAnimationProvider = new Slot264StartFlyingAnimationProvider(ReelEnginesMappings, _slotConfig.JackpotIconsConfig.IconJackpotIds, PlayIconFlySound, PlayIconWinSound);
            return _startFlyAnimationProvider.GetStartAnimation();
        }

        /// <summary>
        /// Builds one action per stuck icon plus the win sound, and runs them all in parallel
        /// inside a series.
        /// </summary>
        public AbstractIntervalAction GetFinishAnimation()
        {
            var animations = new List<AbstractIntervalAction>();
            var transferDynamicIconMessages = _responseProvider.Current.GetFeatureValues<TransferDynamicIcon>("TRANSFER_DYNAMIC_ICON");
            foreach (var mapping in ReelEnginesMappings)
            {
                foreach (var icon in mapping.StickedIcons)
                {
                    var iconPosition = FindIconPositionOnGameField(mapping.EngineIndex, icon.Icon.Reel);
                    var transferDynamicIcon = transferDynamicIconMessages.SafeGetFirstOrDefault(i => i.DynamicIcon.position == iconPosition);
                    // Icons whose dynamic icon has exactly two combined ids play anim_2, and all
                    // others play anim. The state is set only when the action runs, so the sticky
                    // scene must still be attached at that time.
                    animations.Add(transferDynamicIcon?.CombinedIconsIds.Count == 2
                        ? new FuncIntervalAction(() => { icon.StickyIconScene.SetState("anim_2"); },
                            true)
                        : new FuncIntervalAction(() => { icon.StickyIconScene.SetState("anim"); }, true));
                }
            }
            animations.Add(PlayIconWinSound);
            var animationInParallel = new ParallelInterval(animations);
            return new SeriesAction(animationInParallel);
        }

        /// <summary>
        /// Returns the first prize of the icon's paytable entry times the feature value, or 0 when
        /// the id has no entry. RestoreIconPrices treats 0 as no paytable price.
        /// </summary>
        private double GetIconPriceFromPayTable(int iconId)
        {
            if (_startGameResponseProvider.Response.Paytable.TryGetValue(iconId, out var value))
                return value.Prizes.First() * _betManagerProvider.BetManager.FeatureValue;
            return 0;
        }

        /// <summary>
        /// Marks every icon to stick as visible. The next ShowStickyIcons pass then shows these
        /// icons idle or combined instead of hiding their flying scenes.
        /// </summary>
        public void EnableAllStickyIcons()
        {
            foreach (var fsMappingIndex in ReelEnginesMappings)
            {
                foreach (var fsIconToStick in fsMappingIndex.IconsToStick)
                {
                    if (!fsIconToStick.IsVisible)
                    {
                        fsIconToStick.IsVisible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Walks down from stickyIndex for at most ReelCount positions until it finds an engine's
        /// start index; the steps taken give the reel. Example: start indexes 0, 5 and 10 for
        /// engines 0 to 2, ReelCount 5, and index 12 step down to 10, giving engine 2 and reel 2.
        /// </summary>
        private int GetMappingIndex(int stickyIndex, out int iconPosition)
        {
            iconPosition = 0;
            var respinEnginesStartIndexes = _slotConfig.Respins.RespinEnginesStartIndexes;
            for (var i = stickyIndex; i > stickyIndex - _slotConfig.Regular.ReelCount; i--)
            {
                if (respinEnginesStartIndexes.Values.Contains(i))
                {
                    return respinEnginesStartIndexes.First(e => e.Value == i).Key;
                }
                iconPosition++;
            }
            // When no start index is found in range, this returns engine 0, and iconPosition
            // equals ReelCount.
            return 0;
        }

        /// <summary>
        /// The inverse of GetMappingIndex: engine 2 starting at 10 with reel 2 gives position 12.
        /// </summary>
        private int FindIconPositionOnGameField(int mappingIndex, int reel)
        {
            var startIndex = _slotConfig.Respins.RespinEnginesStartIndexes[mappingIndex];
            return startIndex + reel;
        }

        private void SetIconObjectPrice(Slot264StickedIcon icon, double price)
        {
            icon.FlyingIconScene?.SetPrice(price);
            icon.StickyIconScene.SetPrice(price);
        }

        protected Vector2D GetPosition(ReelEngine engine, int reelIndex, int lineIndex)
        {
            var reelConfig = engine.ReelConfig;
            return new Vector2D(reelConfig.SymbolSize.X * reelIndex, reelConfig.SymbolSize.Y * lineIndex);
        }

        public void UnStickIcons()
        {
            UnStickIcons(ReelEnginesMappings);
        }

        /// <summary>
        /// Detaches scene children from every holder by reparenting, drops the scene references and
        /// empties both lists. After this, the next preparation pass treats no reel as already
        /// stuck.
        /// </summary>
        private void UnStickIcons(IReadOnlyList<Slot264ReelEngineMapping> mappings)
        {
            _startFlyAnimationProvider = null;
            ReelEnginesMappings.ForEach(i => i.StickyHolder?.RemoveAllChildren(ComponentRemoveMode.ByReparent));
            mappings.ForEach(x => x.StickedIcons.ForEach(y => y.StickyIconScene = null));
            mappings.ForEach(x => x.IconsToStick.ForEach(y => y.StickyIconScene = null));
            mappings.ForEach(x => x.StickedIcons.Clear());
            mappings.ForEach(x => x.IconsToStick.Clear());
        }
    }
}
