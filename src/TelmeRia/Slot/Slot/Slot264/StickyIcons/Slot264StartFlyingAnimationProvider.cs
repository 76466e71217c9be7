/*
 * Builds one sequenced animation in which each sticky icon flies onto the matching icon of its
 * paired reel, then plays win states and clears the flying scenes. GetStartAnimation walks every
 * mapping, looks up its pair mapping by EngineIndex, and for each sticky icon that has a same-reel
 * counterpart there it adds deferred actions to five per-phase lists. Each list is seeded with a
 * zero-length empty action, so each ParallelInterval has at least one member even when no icons
 * qualify. The phases run in series: jackpot value changes, arrows, movement with the fly sound,
 * default state, and win animation with the win sound. DisposeFlyingObjects runs last and empties
 * FlyHolder children and nulls every FlyingIconScene reference.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Slot.Slot264.Mapping;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;
using Slots.Common.Utils.AnimatePropertyActions;

namespace TelmeRia.Slot.Slot.Slot264.StickyIcons
{
    internal class Slot264StartFlyingAnimationProvider
    {
        private readonly IReadOnlyList<Slot264ReelEngineMapping> _mappings;
        /// <summary>
        /// The position of a drawable index in this list is the jackpot id written to the scenes;
        /// List.IndexOf gives -1 for an index that is not in it.
        /// </summary>
        private readonly IList<int> _jackpotIds;
        /// <summary>
        /// The two sound actions are appended to the movement and win phases, so each starts
        /// together with its phase.
        /// </summary>
        private readonly AbstractIntervalAction _playFlySound;
        private readonly AbstractIntervalAction _playWinSound;

        public Slot264StartFlyingAnimationProvider(IReadOnlyList<Slot264ReelEngineMapping> mappings,
            IList<int> jackpotIds, AbstractIntervalAction playFlySound, AbstractIntervalAction playWinSound)
        {
            _mappings = mappings;
            _jackpotIds = jackpotIds;
            _playFlySound = playFlySound;
            _playWinSound = playWinSound;
        }

        public AbstractIntervalAction GetStartAnimation()
        {
            List<AbstractIntervalAction> showArrows = new List<AbstractIntervalAction>
            {
                new EmptyIntervalAction(0f)
            };

            List<AbstractIntervalAction> changeIconStates = new List<AbstractIntervalAction>
            {
                new EmptyIntervalAction(0f)
            };

            List<AbstractIntervalAction> moveAct = new List<AbstractIntervalAction>
            {
                new EmptyIntervalAction(0f)
            };

            List<AbstractIntervalAction> changeOneJackpot = new List<AbstractIntervalAction>
            {
                new EmptyIntervalAction(0f)
            };

            List<AbstractIntervalAction> winAnimation = new List<AbstractIntervalAction>
            {
                new EmptyIntervalAction(0f)
            };

            foreach (var mapping in _mappings)
            {
                // First throws InvalidOperationException if no mapping has an EngineIndex equal to
                // this PairMappingIndex.
                var reelToReelPairMapping = _mappings.First(i => i.EngineIndex == mapping.PairMappingIndex);

                foreach (var stickyIcon in mapping.StickedIcons)
                {
                    // A counterpart is matched by reel number only. An icon without one is skipped
                    // entirely, so it gets no arrow, move or win action.
                    var destinationIcon = reelToReelPairMapping.StickedIcons.Find(i => i.Icon.Reel == stickyIcon.Icon.Reel);
                    if (destinationIcon == null)
                        continue;

                    // A hidden icon gets win_anim_0 in the win phase, and this is in addition to
                    // any pair state added below.
                    if (!stickyIcon.IsVisible)
                    {
                        winAnimation.Add(new FuncIntervalAction(() => stickyIcon.StickyIconScene.SetState("win_anim_0")));
                    }

                    if (stickyIcon.IsSingleJackpot)
                    {
                        // Without a pair, only the destination shows this icon's jackpot id. It is
                        // written through SetIconValue on both of its scenes when the action runs.
                        if (!stickyIcon.HasPair)
                        {
                            changeOneJackpot.Add(new FuncIntervalAction(() =>
                            {
                                SetJackpotObjectState(destinationIcon, stickyIcon.Icon.DrawableIndex);
                            }));
                        }
                        else
                        {
                            // The id is resolved while the animation is being built, not when it
                            // runs. For example, with _jackpotIds [7, 9] and DrawableIndex 9, idx
                            // is 1 and "1" is written.
                            var idx = GetJackpotId(stickyIcon.Icon.DrawableIndex);

                            changeOneJackpot.Add(new FuncIntervalAction(() =>
                            {
                                stickyIcon.StickyIconScene.SetIconLowerValue(idx.ToString());
                            }));

                            changeOneJackpot.Add(new FuncIntervalAction(() =>
                            {
                                destinationIcon.StickyIconScene.SetIconLowerValue(idx.ToString());
                            }));

                            changeOneJackpot.Add(new FuncIntervalAction(() =>
                            {
                                stickyIcon.StickyIconScene.SetPrice(destinationIcon.Price);
                            }));

                            // When both sides are jackpots, the source also shows the
                            // destination's id as its upper value, and the destination's lower
                            // value is set to that id too.
                            if (destinationIcon.IsSingleJackpot)
                            {
                                var pairIdx = GetJackpotId(destinationIcon.Icon.DrawableIndex);
                                changeOneJackpot.Add(new FuncIntervalAction(() =>
                                {
                                    stickyIcon.StickyIconScene.SetIconUpperValue(pairIdx.ToString());
                                }));

                                changeOneJackpot.Add(new FuncIntervalAction(() =>
                                {
                                    destinationIcon.StickyIconScene.SetIconLowerValue(pairIdx.ToString());
                                }));
                            }
                        }
                    }

                    if (stickyIcon.HasPair)
                    {
                        // If icons are not single jackpots, then summarize their price and set it to one of them
                        if (!stickyIcon.IsSingleJackpot && !destinationIcon.IsSingleJackpot)
                        {
                            // The sum is captured at build time. For example, prices 2.5 and 4 put
                            // 6.5 on the source icon before it switches to win_anim_1.
                            var iconPriceSum = destinationIcon.Price + stickyIcon.Price;
                            winAnimation.Add(new FuncIntervalAction(() =>
                            {
                                stickyIcon.StickyIconScene.SetPrice(iconPriceSum);
                            }));
                            winAnimation.Add(new FuncIntervalAction(() =>
                            {
                                stickyIcon.StickyIconScene.SetState("win_anim_1");
                            }));
                        }
                        else
                        {
                            // Any pair with a jackpot on either side uses win_anim_2 and keeps its
                            // prices unchanged.
                            winAnimation.Add(new FuncIntervalAction(() =>
                            {
                                stickyIcon.StickyIconScene.SetState("win_anim_2");
                            }));
                        }
                    }

                    showArrows.Add(new FuncIntervalAction(() => stickyIcon.FlyingIconScene.SetState("anim")));
                    changeIconStates.Add(new FuncIntervalAction(() => stickyIcon.FlyingIconScene.SetState("default")));

                    // The destination's world position is read now, so a layout change made after
                    // building does not affect the flight.
                    var targetPosition = destinationIcon.FlyingIconScene.TransformModel.WorldTransform.Position;
                    // The target is converted into the source parent's local space, which is the
                    // space the source node's own position is given in.
                    var localSourcePosition = stickyIcon.FlyingIconScene.Parent.CalculateWorldToLocal(targetPosition);
                    moveAct.Add(GetMoveAction(stickyIcon.FlyingIconScene, localSourcePosition));
                }
            }

            moveAct.Add(_playFlySound);
            winAnimation.Add(_playWinSound);

            var showArrowsInterval = new ParallelInterval(showArrows);
            var nextIconStateInterval = new ParallelInterval(changeIconStates);
            var updatingIconsValueInterval = new ParallelInterval(moveAct);
            var nextWinInterval = new ParallelInterval(winAnimation);
            var disposeFlyingObjectsAction = new FuncIntervalAction(DisposeFlyingObjects);
            var changingJackpotValueInterval = new ParallelInterval(changeOneJackpot);

            // The order here differs from the declarations above. Jackpot values change first,
            // then arrows, the flight, the state reset and the win phase, and disposal comes last.
            return new SeriesAction(changingJackpotValueInterval, showArrowsInterval, updatingIconsValueInterval,
                nextIconStateInterval, nextWinInterval, disposeFlyingObjectsAction);
        }

        private InterpolateIntervalAction<Vector2D> GetMoveAction(AbstractNode source, Vector2D targetPosition)
        {
            // The move uses linear interpolation between the start and target positions.
            return new MoveToPositionActionV3(source, targetPosition, 1000).WithInterpolateFunction(Vector2D.LinearInterpolationDelegate);
        }

        private int GetJackpotId(int jackpotDrawableIndex)
        {
            return _jackpotIds.IndexOf(jackpotDrawableIndex);
        }

        private void SetJackpotObjectState(Slot264StickedIcon icon, int jackpotDrawableIndex)
        {
            var idx = GetJackpotId(jackpotDrawableIndex);

            icon.StickyIconScene.SetIconValue(idx.ToString());
            // The flying scene may already be null, because DisposeFlyingObjects clears it.
            icon.FlyingIconScene?.SetIconValue(idx.ToString());
        }

        private void DisposeFlyingObjects()
        {
            // After this runs, FlyingIconScene is null on all icons. Building another start
            // animation from these mappings needs fresh flying scenes first, because
            // GetStartAnimation reads their transforms.
            _mappings.ForEach(i => i.FlyHolder?.RemoveAllChildren());
            _mappings.ForEach(x => x.StickedIcons.ForEach(y => y.FlyingIconScene = null));
            _mappings.ForEach(x => x.IconsToStick.ForEach(y => y.FlyingIconScene = null));
        }
    }
}
