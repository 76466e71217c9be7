/*
 * Builds the end-of-respin animations for stuck icons: per-reel multipliers applied to their
 * prizes, a full-board multiplier, and coin flights that add each prize to the win. Icons build up
 * through AddIcons until Clear, and each Get...Animation method builds actions from that shared
 * list without playing them. Prices change only when set-price actions run. Fly and jackpot
 * actions, however, read prices when they are built. So GetIconFlyAnimation carries multiplied
 * amounts only if it is built after the multiplier actions have run.
 */
using TelmeRia.Shared.Slot.SlotCommon.Slot262.Config;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Scene;
using System.Collections.Generic;
using System.Linq;
using System;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Monosyne.Math;
using TelmeRia.Slot.Footer;
using Monosyne.Content;
using Monosyne.Actions.Interval;
using Monosyne.Actions;
using TelmeRia.Slot.Slot.Slot262.StickyIcons.Pots;
using TelmeRia.Slot.Slot.Slot262.Sounds;
using TelmeRia.Core.Actions;
using TelmeRia.Slot.Slot.Slot262.ReelMultiplier;
using TelmeRia.Slot.Slot.Slot262.Popups;
using TelmeRia.Slot.Events.RespinEvents;
using Slots.Common;
using Slots.Common.StagesBase;
using TelmeRia.Slot.Actions;

namespace TelmeRia.Slot.Slot.Slot262.StickyIcons.Multiplier
{
    internal class Slot262RespinMultiplierAnimator : ISlot262RespinMultiplierAnimator
    {
        private readonly ISlot262RegularConfig _regularConfig;
        private readonly ISlot262RespinsConfig _respinsConfig;
        private readonly FeatureBetFeatureManager _betManager;
        private readonly ISlotSceneProvider _slotSceneProvider;
        private readonly ISpinStopFooter _spinStopFooter;
        private readonly IFooterWithTotalWin _footerWithTotalWin;
        private readonly IEventAggregator _eventAggregator;
        private readonly IStageHolder _stageHolder;
        private readonly ISlot262PotsProvider _potsProvider;
        private readonly ISlot262SoundProvider _soundProvider;
        private readonly ISlot262PopupController _popupController;
        private readonly ISlot262ReelMultiplierController _multiplierController;
        /// <summary>
        /// Both nodes are looked up on first use; the fly node is also moved into the footer at
        /// that moment.
        /// </summary>
        private Lazy<AbstractNode> _flyObject;
        private Lazy<AbstractNode> _forceFinishObject;

        /// <summary>
        /// AddIcons appends without checking cells, so the same cell can appear more than once.
        /// </summary>
        private readonly List<Slot262StickedIcon> _icons = new List<Slot262StickedIcon>();

        /// <summary>
        /// In GetMultiplierAnimation, reels with an index above the feature bet id get no per-reel
        /// multiplier.
        /// </summary>
        private int LastAllowedReel => _betManager.FeatureBetId;

        /// <summary>
        /// True when the entry count equals the cell count; for example, 5 reels by 3 lines needs
        /// 15 entries. It counts list entries, not distinct cells.
        /// </summary>
        private bool IsForceFinish => _icons.Count == _regularConfig.ReelCount * _regularConfig.LineCount;

        /// <summary>
        /// Lets the jackpot popup multiplier include the full-board bonus, which is 1 when the
        /// board is not full.
        /// </summary>
        private int ForceFinishMultiplier => IsForceFinish ? _respinsConfig.ForceFinishMultiplier : 1;

        public Slot262RespinMultiplierAnimator(
            ISlot262RegularConfig regularConfig,
            ISlot262RespinsConfig respinsConfig,
            FeatureBetFeatureManager betManager,
            ISlotSceneProvider slotSceneProvider,
            ISpinStopFooter spinStopFooter,
            IFooterWithTotalWin footerWithTotalWin,
            IEventAggregator eventAggregator,
            IStageHolder stageHolder,
            ISlot262PotsProvider potsProvider,
            ISlot262SoundProvider soundProvider,
            ISlot262PopupController popupController,
            ISlot262ReelMultiplierController multiplierController)
        {
            _regularConfig = regularConfig;
            _respinsConfig = respinsConfig;
            _betManager = betManager;
            _slotSceneProvider = slotSceneProvider;
            _spinStopFooter = spinStopFooter;
            _footerWithTotalWin = footerWithTotalWin;
            _eventAggregator = eventAggregator;
            _stageHolder = stageHolder;
            _potsProvider = potsProvider;
            _soundProvider = soundProvider;
            _popupController = popupController;
            _multiplierController = multiplierController;
            _flyObject = new Lazy<AbstractNode>(GetFlyCoinsAnimation);
            _forceFinishObject = new Lazy<AbstractNode>(()
                => _slotSceneProvider.SlotScene.FindById<AbstractNode>("double_prize"));
        }

        /// <summary>
        /// The world position is read before the node is detached, while it still reflects the old
        /// parent. Converting it into the footer's local space keeps the coins at the same spot on
        /// screen after the move.
        /// </summary>
        private AbstractNode GetFlyCoinsAnimation()
        {
            var animNode = _slotSceneProvider.SlotScene.FindById<AbstractNode>("flying_coins");
            var controlNode = _spinStopFooter.SlotFooter.RootComponent;
            var worldPosition = animNode.TransformModel.WorldTransform.Position;
            animNode.Parent.RemoveChild(animNode);
            controlNode.AddChild(animNode);
            animNode.TransformModel.Position = controlNode.CalculateWorldToLocal(worldPosition);

            return animNode;
        }

        public void AddIcons(List<Slot262StickedIcon> icons)
        {
            _icons.AddRange(icons);
        }

        /// <summary>
        /// Reels play one after another in ascending order. Each reel's block plays its multiplier
        /// animation and fly sound; after half that animation's duration, the multiplier sound
        /// plays and prices rise alongside update-then-idle animations. A reel is skipped when its
        /// multiplier is 1 or less or it lies past LastAllowedReel. If every reel is skipped, a
        /// zero-length action is returned.
        /// </summary>
        public AbstractIntervalAction GetMultiplierAnimation()
        {
            if (_icons.Count == 0)
            {
                return new EmptyIntervalAction(0);
            }

            var result = new List<AbstractIntervalAction>();
            // Ordering by the first icon's reel gives the same order as ordering by the group key.
            foreach (var reelGroup in _icons.GroupBy(x => x.Icon.Reel).OrderBy(x => x.First().Icon.Reel))
            {
                var reel = reelGroup.Key;
                var multiplier = _multiplierController.GetMultiplierForReel(reel, true);
                if (multiplier <= 1 || reel > LastAllowedReel)
                {
                    continue;
                }

                // Only pot and jackpot icons are multiplied; other stuck icons on the reel are
                // left unchanged.
                var icons = reelGroup.Where(x => _potsProvider.IsPotOrJackpotIcon(x.Icon.DrawableIndex)).ToList();

                var setPrizes = icons.Select(x => GetSetPriceAction(x, multiplier)).ToList();
                var updates = icons.Select(x => x.IconScene.UpdateAnimation).ToList();
                var idles = icons.Select(x => x.IconScene.IdleAnimation).ToList();

                var multiplierAnimation = _multiplierController.GetReSpinsMultiplierAnimation(reel);
                ParallelInterval animation = new ParallelInterval(
                    new SequenceInterval(
                        new DelayAction(multiplierAnimation.DurationInMilliseconds / 2),
                        _soundProvider.MultiplierRespinsSound,
                        new ParallelInterval(
                            new ParallelInterval(setPrizes),
                            new SequenceInterval(
                                new ParallelInterval(updates),
                                new ParallelInterval(idles)
                            )
                        )
                    ),
                    multiplierAnimation,
                    _soundProvider.MultiplierFlySound);

                result.Add(animation);
            }

            if (result.Count == 0)
            {
                return new EmptyIntervalAction(0);
            }

            return new SequenceInterval(result);
        }

        /// <summary>
        /// Pot icons go first, in line-then-reel order, each flying while its win animation plays.
        /// Jackpots follow, ordered by drawable index. Each jackpot plays its win animation, then a
        /// popup that is awaited and cancelled with the current stage, then its flight. All steps
        /// run one after another.
        /// </summary>
        public AbstractIntervalAction GetIconFlyAnimation()
        {
            if (_icons.Count == 0)
            {
                return new EmptyIntervalAction(0);
            }

            var result = new List<AbstractIntervalAction>();

            var regular = _icons.Where(x => _potsProvider.IsPotIcon(x.Icon.DrawableIndex))
                .OrderBy(x => x.Icon.Line).ThenBy(x => x.Icon.Reel).ToList();

            var jackpots = _icons.Where(x => _potsProvider.IsJackpotIcon(x.Icon.DrawableIndex))
                .OrderBy(x => x.Icon.DrawableIndex).ThenBy(x => x.Icon.Line).ThenBy(x => x.Icon.Reel).ToList();

            foreach (var icon in regular)
            {
                result.Add(new ParallelInterval(icon.IconScene.WinAnimation, CreateFlyAnimation(icon)));
            }

            foreach (var icon in jackpots)
            {
                // For example, a reel multiplier of 3 on a full board with ForceFinishMultiplier 2
                // shows 6 on the popup; without a full board it shows 3.
                var multiplier = _multiplierController.GetMultiplierForReel(icon.Icon.Reel, true) * ForceFinishMultiplier;
                // Math.Round rounds halves to the even neighbour, so a price of 2.5 shows 2 and
                // 3.5 shows 4.
                var jackpotWin = (long)Math.Round(icon.Price);
                var jpState = _potsProvider.GetJackpotName(icon.Icon.DrawableIndex);
                result.Add(icon.IconScene.WinAnimation);
                result.Add(new LazyTaskAction(token => _popupController.ShowJackpotPopupAsync(jackpotWin, jpState, multiplier, token), _stageHolder.CurrentStage.StageCancellationToken));
                result.Add(CreateFlyAnimation(icon));
            }

            return new SeriesAction(result);
        }

        /// <summary>
        /// Plays only on a full board. The double_prize node's show animation runs first, then
        /// every pot and jackpot price is multiplied by ForceFinishMultiplier while
        /// update-then-idle animations play.
        /// </summary>
        public AbstractIntervalAction GetForceFinishMultiplierAnimation()
        {
            if (!IsForceFinish)
            {
                return new EmptyIntervalAction(0);
            }

            var icons = _icons.Where(x => _potsProvider.IsPotOrJackpotIcon(x.Icon.DrawableIndex)).ToList();

            var multiplier = _respinsConfig.ForceFinishMultiplier;
            var setPrizes = icons.Select(x => GetSetPriceAction(x, multiplier)).ToList();
            var updates = icons.Select(x => x.IconScene.UpdateAnimation).ToList();
            var idles = icons.Select(x => x.IconScene.IdleAnimation).ToList();

            return new SequenceInterval(
                _forceFinishObject.Value.GetAnimation("show"),
                new ParallelInterval(
                    new ParallelInterval(setPrizes),
                    new SequenceInterval(
                        new ParallelInterval(updates),
                        new ParallelInterval(idles)
                    )
                )
            );
        }

        private AbstractIntervalAction CreateFlyAnimation(Slot262StickedIcon icon)
        {
            return new ParallelInterval(
                _soundProvider.CoinsFlySound,
                _flyObject.Value.GetAnimation($"fly_{icon.Icon.Line}_{icon.Icon.Reel}"),
                new SequenceInterval(
                    new DelayAction(_respinsConfig.DelayBeforeWinUpdate),
                    GetRespinWinUpdateAnimation(icon.Price)
                )
            );
        }

        private AbstractIntervalAction GetRespinWinUpdateAnimation(double amount)
        {
            return new FuncIntervalAction(() => _eventAggregator.SendMessageAsync<Update>(new Update(amount)));
        }

        /// <summary>
        /// Icons left from a previous round would still count toward IsForceFinish and be animated
        /// again until this runs.
        /// </summary>
        public void Clear()
        {
            _icons.Clear();
        }

        /// <summary>
        /// The multiplication happens each time the action runs, not when it is built. A prize of
        /// 50 with multiplier 3 becomes 150, and a later full-board multiplier of 2 makes it 300.
        /// </summary>
        private AbstractIntervalAction GetSetPriceAction(Slot262StickedIcon icon, int multiplier)
        {
            return new FuncIntervalAction(() =>
            {
                icon.Price *= multiplier;
                icon.IconScene.SetPrice(icon.Price);
            });
        }
    }
}
