using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TelmeRia.Core;
using TelmeRia.Core.Audio;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot210.Events;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using ReelsEngine.Components;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot210
{
    internal class Slot210FlyingIconsComponent : ListenerSlotComponent, IListener<Slot210Events.SelectedFlyingWilds>, IListener<End>, IRunnerComponent
    {
        private const int ShuffleIconsCount = 6;
        private const int ShuffleDuration = 745;
        private const string ShuffleAnimName = "shuffle";
        private const string WildShuffleSound = "wild_shuffle_sound";
        private readonly ISlot210Helper _helper;
        private readonly string _iconsHolderName;
        /// <summary>
        /// Row shift used when turning a response cell into a landing position. On reels 1 and 3,
        /// row r lands on line r - 1, so row 1 of reel 1 maps to the spot of the first wild placed
        /// by the SelectedFlyingWilds handler.
        /// </summary>
        private readonly int[] _reelIndexOffset = { 0, -1, 0, -1, 0 };
        private bool _shouldShuffle;
        private IconsNode _iconsScene;
        /// <summary>
        /// Current spot of each flying wild, index-aligned with _iconsScene.DrawableIcons.
        /// </summary>
        private Vector2D[] _iconsPositions = new Vector2D[ShuffleIconsCount];
        private Index _drawableIndex;
        private ActionLauncher _actionLauncher;

        public Slot210FlyingIconsComponent(ISlot210Helper helper, string iconsHolderName)
        {
            _helper = helper;
            _iconsHolderName = iconsHolderName;
        }

        public override void Initialize()
        {
            base.Initialize();
            _iconsScene = new IconsNode(MachineEnvironment.Game)
            {
                DrawOrder = 2
            };
            MachineEnvironment.SlotScene.FindById(_iconsHolderName).AddChild(_iconsScene);

            GameStateMachine.MakeRequest.ParamedEntered += OnParamedEntered;

            _actionLauncher = new ActionLauncher(MachineEnvironment.SlotScene.Game.FramePulse, null);
            _drawableIndex = MachineEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
        }

        public void Handle(Slot210Events.SelectedFlyingWilds message)
        {
            _shouldShuffle = true;
            _iconsScene.DrawableIcons.Clear();
            _iconsScene.DrawableIcons.Add(_helper.GetIconInfo(1, 0, Slot210Constants.WildIconId));
            _iconsScene.DrawableIcons.Add(_helper.GetIconInfo(1, 1, Slot210Constants.WildIconId));
            _iconsScene.DrawableIcons.Add(_helper.GetIconInfo(1, 2, Slot210Constants.WildIconId));
            _iconsScene.DrawableIcons.Add(_helper.GetIconInfo(3, 0, Slot210Constants.WildIconId));
            _iconsScene.DrawableIcons.Add(_helper.GetIconInfo(3, 1, Slot210Constants.WildIconId));
            _iconsScene.DrawableIcons.Add(_helper.GetIconInfo(3, 2, Slot210Constants.WildIconId));
            // Reads back the six positions just built so the next shuffle knows where each wild
            // starts.
            for (int i = 0; i < ShuffleIconsCount; i++)
            {
                _iconsPositions[i] = _iconsScene.DrawableIcons[i].Position;
            }
        }

        public void Handle(End message)
        {
            _shouldShuffle = false;
            _iconsScene.DrawableIcons.Clear();
            _helper.PostIconEvent(Slot210Constants.WildIconId, "default");
        }

        public void Run(Awaiter<bool> awaiter)
        {
            if (_shouldShuffle)
            {
                // Entities are looked up by the raw response row, unlike landing positions, which
                // apply _reelIndexOffset. A missing entity is skipped by the null-conditional.
                for (int i = 0; i < CurrentResponse.ViewReels.Count; i++)
                {
                    for (int j = 0; j < CurrentResponse.ViewReels[i].Count; j++)
                    {
                        if (Slot210Constants.IconsToWild.Contains(CurrentResponse.ViewReels[i][j]))
                        {
                            var entityOnReelByIndex = MachineEnvironment.ReelEngine.GetForceStopedEntity(i, j);
                            entityOnReelByIndex?.Set(_drawableIndex, Slot210Constants.WildIconId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects landing spots in reel-then-row order, one per matching cell. It expects as many
        /// matching cells as there are flying wilds.
        /// </summary>
        private Vector2D[] GetNewLandingPositions(SpinResponse current)
        {
            int i = 0;
            Vector2D[] positions = new Vector2D[ShuffleIconsCount];
            for (int reel = 0; reel < current.ViewReels.Count; reel++)
            {
                for (int icon = 0; icon < current.ViewReels[reel].Count; icon++)
                {
                    if (Slot210Constants.IconsToWild.Contains(current.ViewReels[reel][icon]))
                    {
                        positions[i] = _helper.PositionOnReel(reel, icon + _reelIndexOffset[reel]);
                        i++;
                    }
                }
            }
            return positions;
        }

        private InterpolateIntervalAction<Vector2D> GetFlyAction(Vector2D start, Vector2D end, int iconIndex)
        {
            return new InterpolateIntervalAction<Vector2D>()
                .WithParameters(ShuffleDuration, start, end, Vector2D.LinearInterpolation, pos =>
                {
                    IconsInfo info = _iconsScene.DrawableIcons[iconIndex];
                    _iconsScene.DrawableIcons[iconIndex] = new IconsInfo
                    {
                        Icon = info.Icon,
                        Id = info.Id,
                        Position = pos
                    };
                });
        }

        private void OnParamedEntered(SpinResponse current, SpinResponse previous)
        {
            // Does nothing unless SelectedFlyingWilds armed the shuffle, and also stops when
            // cancellation is requested or no response arrived.
            if (!_shouldShuffle || MachineEnvironment.CancellationTokenSource.IsCancellationRequested || current == null)
            {
                return;
            }
            _helper.PlaySound(WildShuffleSound);
            Vector2D[] positions = GetNewLandingPositions(current);
            Vector2D[] endPositions = new Vector2D[ShuffleIconsCount];
            List<AbstractIntervalAction> flyActions = new List<AbstractIntervalAction>();
            // Greedy matching in icon order: each wild takes the target GetTargetPositionIndex
            // chooses. That target is then set to Vector2D.Infinity so later wilds cannot pick it
            // again.
            for (int i = 0; i < ShuffleIconsCount; i++)
            {
                int index = GetTargetPositionIndex(_iconsPositions[i], positions);
                endPositions[i] = positions[index];
                flyActions.Add(GetFlyAction(_iconsPositions[i], endPositions[i], i));
                positions[index] = Vector2D.Infinity;
            }
            // Stored as soon as the flights start, so the next shuffle begins from these landing
            // spots.
            _iconsPositions = endPositions;
            _actionLauncher.StartActionAsync(new ParallelInterval(flyActions));
            // Handle(End) posts "default" to switch this shuffle state back.
            _helper.PostIconEvent(Slot210Constants.WildIconId, ShuffleAnimName);
        }

        /// <summary>
        /// Picks the nearest target that differs from the current spot, so a wild moves when it
        /// can. Example: distances 0, 1 and infinity (already taken) give the distance-1 target.
        /// Distances 0 and infinity give the distance-0 target, so the wild stays. Distances 2 and
        /// 5 give the distance-2 target. It reads two entries, so positions needs at least two.
        /// </summary>
        private int GetTargetPositionIndex(Vector2D currentPosition, Vector2D[] positions)
        {
            List<(int index, float distance)> sorted = positions.Select((p, i) => (index: i, distance: Vector2D.Distance(currentPosition, p))).OrderBy(x => x.distance).ToList();
            (int index, float distance) first = sorted[0];
            (int index, float distance) second = sorted[1];
            if (first.distance > 0)
            {
                return first.index;
            }
            if (second.distance > 0 && second.distance < Single.PositiveInfinity)
            {
                return second.index;
            }
            return first.index;
        }

        public override void Dispose()
        {
            base.Dispose();
            _actionLauncher?.Dispose();
        }
    }
}
