using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Icons;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Slot.Components;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.SlotCommon.Slot218;
using TelmeRia.Slot.Slot.Slot218.EggTetris;
using TelmeRia.Slot.Slot.Slot218.IconsPriceProvider;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.StagesBase;
using Slots.Common.Utils;
using TypeExtensions = Slots.Common.Utils.TypeExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Threading;

namespace TelmeRia.Slot.Slot.Slot218
{
    public class Slot218TetrisAnimator : SlotComponent, ITetrisAnimator
    {
        /// <summary>
        /// Tolerance for GetIconIndexOnPosition, so a cell is matched by distance rather than by
        /// exact float equality of interpolated positions.
        /// </summary>
        private const float DeltaEqualPositions = 0.01f;
        /// <summary>
        /// Delay passed to GameTimer.Wait in GrowEggsAsync, between starting the grow animation and
        /// swapping the eggs to static icons.
        /// </summary>
        private const int GrowEggsTime = 650;

        /// <summary>
        /// Both names are also handed to SymbolIconModel as the animation names it supports.
        /// </summary>
        private const string GrowAnimationName = "grow";
        private const string BreakAnimationName = "break";

        private const string GoldenEggFlightStateName = "egg_flight_gold";

        /// <summary>
        /// Maps an egg icon id to the color index used in the "type_{color}_reel_{column}" flight
        /// state; an id missing from this map makes CollectColorEggAsync throw
        /// KeyNotFoundException.
        /// </summary>
        private readonly IReadOnlyDictionary<int, int> _iconIdToColorIndexMap = new Dictionary<int, int>()
        {
            {35, 2}, {34, 1}, {38, 0}, {37, 4}, {36, 3}
        };

        private readonly IIconsValueProvider _iconsValueProvider;
        private readonly IIconsValueControllerFactory _factory;
        private readonly IStageHolder _stageHolder;

        /// <summary>
        /// Its DrawableIcons list is the only record of which eggs are on the field and where they
        /// are.
        /// </summary>
        private IconsNode _gameField;
        private AbstractNode _gameFieldHolder;

        private AbstractNode _coloredEggs;
        /// <summary>
        /// One flight node per column, indexed by column, so callers of FlyGoldenEggToMeterAsync
        /// must pass a column from 0 to 4.
        /// </summary>
        private AbstractNode[] _goldenEggs;

        private AbstractNode _highlight;

        private AbstractNode _goldenEggMeter;
        private AbstractTextRendererNode _goldenEggPrize;

        private AbstractNode _multiplier;

        private AbstractNode _loadedIconsSet;

        private AbstractNode _sounds;
        private IIconModel _iconModel;
        /// <summary>
        /// Runs interval actions on the game's frame pulse; FallEggsAsync awaits its parallel fall
        /// actions through this.
        /// </summary>
        private ActionLauncher _actionLauncher;

        /// <summary>
        /// Taken from the main reel engine and reused when writing the drawable id on respin-engine
        /// entities.
        /// </summary>
        private Index _drawIndex;
        private MultiEngineMachineEnvironment _multiEnvironment;
        private IIconsValueController _valueController;
        private GameComponent _soundScene;

        public Slot218TetrisAnimator(IIconsValueProvider iconsValueProvider, 
            IIconsValueControllerFactory factory, IStageHolder stageHolder)
        {
            _iconsValueProvider = iconsValueProvider;
            _factory = factory;
            _stageHolder = stageHolder;
        }

        public override void Initialize()
        {
            base.Initialize();

            _drawIndex = MachineEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            _multiEnvironment = (MultiEngineMachineEnvironment)MachineEnvironment;

            // The egg layer is a child of the holder, so PositionOnReel coordinates are relative
            // to that holder.
            _gameField = new IconsNode(MachineEnvironment.Game) {DrawOrder = 2, IconDrawOrderComparer = null};
            _gameFieldHolder = MachineEnvironment.SlotScene.FindById<AbstractNode>("tetris_holder");
            _gameFieldHolder.AddChild(_gameField);

            _multiplier = MachineEnvironment.SlotScene.FindById<AbstractNode>("multi");

            _goldenEggMeter = MachineEnvironment.SlotScene.FindById<AbstractNode>("golden_egg_prize_meter");
            _goldenEggPrize = MachineEnvironment.SlotScene.FindById<AbstractTextRendererNode>("golden_egg_prize");

            _highlight = MachineEnvironment.SlotScene.FindById<AbstractNode>("egg_row_highlight");

            _coloredEggs = MachineEnvironment.SlotScene.FindById<AbstractNode>("egg_flight");
            _goldenEggs = new AbstractNode[5];
            for (int i = 0; i < _goldenEggs.Length; i++)
            {
                _goldenEggs[i] = MachineEnvironment.SlotScene.FindById<AbstractNode>($"egg_flight_gold_{i}");
            }
            
            _sounds = MachineEnvironment.SlotScene.FindById<AbstractNode>("sounds");

            _actionLauncher = new ActionLauncher(MachineEnvironment.SlotScene.Game.FramePulse);

            // The icon scene and the sound scene are loaded here and owned by this component;
            // Dispose releases both.
            _loadedIconsSet = (AbstractNode)Utils.Load(MachineEnvironment.ResourceFactory,
                MachineEnvironment.SlotParams.ResourceConvention.IconsSceneName);
            _loadedIconsSet.Initialize();

            var convention = new DefaultIconNameConvention(
                MachineEnvironment.SlotParams.ResourceConvention.StaticIconNamePattern,
                MachineEnvironment.SlotParams.ResourceConvention.AnimIconNamePattern);

            _soundScene = Utils.Load(MachineEnvironment.ResourceFactory,
                MachineEnvironment.SlotParams.ResourceConvention.SoundSceneName);

            // The model starts with an empty symbol list and takes its icons from the loaded icon
            // scene.
            _iconModel = new SymbolIconModel(_loadedIconsSet, _soundScene, convention, new List<Symbol>(),
                new[] {GrowAnimationName, BreakAnimationName});

            // The controller is bound to the golden egg ids, and UpdateValues pushes the
            // provider's values into it.
            _valueController = _factory.Create(_iconModel, Slot218Constants.GoldenEggIds, "coin_txt");
            
            _iconsValueProvider.OnValuesChanged += UpdateValues;
        }

        private void UpdateValues()
        {
            _valueController.UpdateValues(_iconsValueProvider.IconValues);
        }

        /// <summary>
        /// Reuses the egg already at each start cell or appends an animated one there, and collects
        /// their list indexes. It sends grow once per distinct icon id, because the event goes to
        /// the model's animated icon for that id rather than to each egg. After the wait, every
        /// collected index is swapped to a static icon and the animated icons are reset to
        /// "default".
        /// </summary>
        public async Task GrowEggsAsync(IReadOnlyList<TetrisFallingItemData> eggs)
        {
            var indexes = new List<int>();

            foreach (var egg in eggs)
            {
                var index = GetIconIndexOnPosition(egg.Column, egg.StartLine);
                if (index >= 0)
                {
                    indexes.Add(index);
                }
                else
                {
                    _gameField.DrawableIcons.Add(CreateIconInfo(egg.Column, egg.StartLine, egg.IconIndex, true));
                    // The new entry is the last element, so its index is Count - 1.
                    indexes.Add(_gameField.DrawableIcons.Count - 1);
                }
            }

            var distinctIconIds = eggs.Select(x => x.IconIndex).Distinct().ToList();
            
            distinctIconIds.ForEach(iconId =>
            {
                AnimateIcon(iconId, GrowAnimationName);
            });
            
            await GameTimer.Wait(GrowEggsTime);

            indexes.ForEach(index =>
            {
                ReplaceIconAtIndex(index, false);
            });
            
            distinctIconIds.ForEach(iconId =>
            {
                AnimateIcon(iconId, "default");
            });
        }

        /// <summary>
        /// Builds one interpolation of duration 300 per egg that changes line, and runs them all in
        /// parallel with the "eggs_drop" sound. If no egg moves, nothing plays and the task
        /// completes at once.
        /// </summary>
        public async Task FallEggsAsync(IReadOnlyList<TetrisFallingItemData> eggs)
        {
            var animations = new List<AbstractIntervalAction>();

            for (var index = 0; index < eggs.Count; index++)
            {
                var eggStep = eggs[index];
                if (eggStep.StartLine == eggStep.EndLine)
                {
                    continue;
                }

                var from = PositionOnReel(eggStep.Column, eggStep.StartLine);
                var to = PositionOnReel(eggStep.Column, eggStep.EndLine);

                // An egg must already sit at the start cell; otherwise the index is -1 and the
                // list access throws.
                var iconIndex = GetIconIndexOnPosition(eggStep.Column, eggStep.StartLine);
                var icon = _gameField.DrawableIcons[iconIndex];
                
                var position =
                    new InterpolateIntervalAction<Vector2D>().WithParameters(300, from, to,
                        Vector2D.LinearInterpolation);
                // Every step writes a new entry with the same icon and id at the new position into
                // the captured index. While a fall runs, the list must therefore not be reordered
                // or shortened.
                position.ValueChange += newPosition =>
                {
                    _gameField.DrawableIcons[iconIndex] = new IconsInfo()
                    {
                        Icon = icon.Icon,
                        Id = icon.Id,
                        Position = newPosition
                    };
                };

                animations.Add(position);
            }

            if (animations.Any())
            {
                // The sound starts before the animation and is awaited after it, so the two
                // overlap; it is tied to the current stage's cancellation token.
                var soundTask = _sounds.PostStateMachineEventAsync("eggs_drop",
                    _stageHolder.CurrentStage.StageCancellationToken);
                await _actionLauncher.StartActionAsync(new ParallelInterval(animations));
                await soundTask;
            }
        }

        public async Task BurnWhiteEggAsync(int column, int iconId)
        {
            await AnimateAndRemoveAsync(column, 2, iconId, BreakAnimationName);
            await _sounds.PostStateMachineEventAsync("blank_egg_disappears", _stageHolder.CurrentStage.StageCancellationToken);
        }

        public async Task BurnGoldenEggAsync(int column, int iconId, long payAmount, long balanceAfterPayment, bool isJackpot)
        {
            await AnimateAndRemoveAsync(column, 2, iconId, BreakAnimationName);
            // The meter shows balanceAfterPayment, and isJackpot only picks the sound.
            await FlyGoldenEggToMeterAsync(column, balanceAfterPayment, isJackpot);
        }

        public async Task BurnColorEggAsync(int column, int iconId)
        {
            await AnimateAndRemoveAsync(column, 2, iconId, BreakAnimationName);
            await CollectColorEggAsync(column, iconId);
        }

        public Task ShiftFieldOneLineDownAsync()
        {
            var falls = new List<TetrisFallingItemData>();

            foreach (var drawableIcon in _gameField.DrawableIcons)
            {
                GetColumnAndReelFromPosition(drawableIcon.Position, out var column, out var line);
                falls.Add(new TetrisFallingItemData(column, line, line + 1, drawableIcon.Id));
            }
            
            return FallEggsAsync(falls);
        }

        public Task ShowJackpotPopupAsync(long winAmount, JackpotTypes jackpot, int multiplier, bool isGold)
        {
            // The returned task is the message's own task, so callers wait on whatever completes
            // it after the event aggregator delivers it.
            var message = new JackpotEvent(winAmount, jackpot, multiplier, isGold);
            MachineEnvironment.EventAggregator.SendMessage(message);
            return message.Task;
        }

        public Task ShowJackpotFreeSpinsPopupAsync(int freeSpinsCount)
        {
            var message = new JackpotPostponedFreeSpins(freeSpinsCount);
            MachineEnvironment.EventAggregator.SendMessage(message);
            return message.Task;
        }

        /// <summary>
        /// The outer index is the column and the inner index is the line; only ids in
        /// AllEggsIconIds get a static icon, and cells are appended without checking for an
        /// existing egg.
        /// </summary>
        public void PutStaticIconsOnPositions(IReadOnlyList<IReadOnlyList<int>> initialIcons)
        {
            for (int i = 0; i < initialIcons.Count; i++)
            {
                for (int j = 0; j < initialIcons[i].Count; j++)
                {
                    if (Slot218Constants.AllEggsIconIds.Contains(initialIcons[i][j]))
                    {
                        _gameField.DrawableIcons.Add(CreateIconInfo(i, j, initialIcons[i][j], false));
                    }
                }
            }
        }

        /// <summary>
        /// For each respin engine, sets drawable id 39 on every entity that has both drawable and
        /// position components.
        /// </summary>
        public void HardSetToEmptyIcon()
        {
            foreach (var index in Slot218Constants.RespinsEngines)
            {
                var engine = _multiEnvironment.MultiReelEngines.ReelEngines[index].EntitiesEngine;
                var filter = engine.GetFilterByIndex(
                    engine.GetComponentIndex(ComponentNames.DrawableIndex),
                    engine.GetComponentIndex(ComponentNames.Position));
                
                engine.GetEntities(filter).Array.ForEach(entity =>
                {
                    entity.Set(_drawIndex, 39);
                });
            }
        }

        /// <summary>
        /// Writes drawable id 39 to the forced-stop entities at indexes 0 to 4 of each respin
        /// engine.
        /// </summary>
        public void SetAllStoppedToEmpty()
        {
            foreach (var index in Slot218Constants.RespinsEngines)
            {
                var engine = _multiEnvironment.MultiReelEngines.ReelEngines[index];
                for (var i = 0; i < 5; i++)
                {
                    engine.GetForceStopedEntity(i).Set(_drawIndex, 39);
                }
            }
        }

        /// <summary>
        /// Appends static icons at each egg's start line with no duplicate check, so calling it
        /// twice for the same cells stacks entries.
        /// </summary>
        public void SetOnPosition(IReadOnlyList<TetrisFallingItemData> eggs)
        {
            foreach (var egg in eggs)
            {
                _gameField.DrawableIcons.Add(new IconsInfo()
                {
                    Icon = _iconModel.Icon(egg.IconIndex, false),
                    Id = egg.IconIndex,
                    Position = PositionOnReel(egg.Column, egg.StartLine)
                });
            }
        }

        /// <summary>
        /// Resets the meter text and empties the egg list; scene animations already posted are left
        /// alone.
        /// </summary>
        public void Clear()
        {
            _goldenEggPrize.TextRenderer.Text = "0";
            _gameField.DrawableIcons.Clear();
        }

        public void TurnOnBurningIndicator(int multiplier)
        {
            _highlight.PostStateMachineEvent("anim");

            // Multiplier 1 or lower shows only the row highlight; 2 and 3 map to "double" and
            // "triple", and any other value above 1 maps to "default".
            if (multiplier > 1)
            {
                _multiplier.PostStateMachineEvent(GetMultiplierState(multiplier));
            }
        }

        public void TurnOffBurningIndicator(int multiplier)
        {
            if (multiplier > 1)
            {
                // Sends the hide form of the same state, for example "hide_double" for 2, before
                // hiding the highlight, which is the reverse of the turn-on order.
                _multiplier.PostStateMachineEvent("hide_" + GetMultiplierState(multiplier));
            }

            _highlight.PostStateMachineEvent("hide");
        }

        public override void Dispose()
        {
            _loadedIconsSet?.Dispose();
            _soundScene?.Dispose();
        }

        /// <summary>
        /// Awaits the golden flight for the column first, then runs the award sound alongside the
        /// meter update and waits for both.
        /// </summary>
        private async Task FlyGoldenEggToMeterAsync(int position, double newBalance, bool isJackpot)
        {
            await _goldenEggs[position].PostStateMachineEventAsync(GoldenEggFlightStateName);
            var soundTask = _sounds.PostStateMachineEventAsync(isJackpot ? "jackpot_egg_awarded" : "coin_egg_awarded");
            await AddPrizeEggAsync(newBalance);
            await soundTask;
        }

        private async Task CollectColorEggAsync(int position, int iconId)
        {
            // For example, icon id 37 in column 1 gives color index 4 and state "type_4_reel_1".
            var colorIndex = _iconIdToColorIndexMap[iconId];
            
            var state = $"type_{colorIndex}_reel_{position}";
            
            var soundTask = _sounds.PostStateMachineEventAsync("color_egg_collected");
            await _coloredEggs.PostStateMachineEventAsync(state);
            await soundTask;
        }
        
        private IconsInfo CreateIconInfo(int reel, int line, int iconId, bool animated)
        {
            return new IconsInfo()
            {
                Icon = _iconModel.Icon(iconId, animated), Id = iconId, Position = PositionOnReel(reel, line)
            };
        }

        private Vector2D PositionOnReel(int reelIndex, int lineIndex)
        {
            return new Vector2D(MachineEnvironment.ReelEngine.ReelConfig.SymbolSize.X * reelIndex,
                MachineEnvironment.ReelEngine.ReelConfig.SymbolSize.Y * lineIndex);
        }

        private Task AddPrizeEggAsync(double prize)
        {
            SetPrizeEgg(prize);
            return _goldenEggMeter.PostStateMachineEventAsync("anim");
        }

        public void SetPrizeEgg(double prize)
        {
            // The prize is shortened with floor rounding; if the formatter returns null or an
            // empty string, "0" is shown instead.
            var formated = prize.ToShortenedString(3, 1,"#.#", TypeExtensions.RoundingMode.Floor);
            _goldenEggPrize.TextRenderer.Text =
                string.IsNullOrEmpty(formated) ? "0" : formated;
        }
        
        /// <summary>
        /// Swaps the egg at the cell to its animated icon, awaits the break event and removes the
        /// entry, which shifts the indexes of later entries. It then sends grow and default to that
        /// id's animated icon on separate frames, so the shared icon ends in its default state.
        /// </summary>
        private async Task AnimateAndRemoveAsync(int column, int reel, int iconId, string eventId)
        {
            var index = ReplaceIconAtPosition(column, reel, true);
            await AnimateIconAsync(iconId, eventId);
            _gameField.DrawableIcons.RemoveAt(index);
            await MachineEnvironment.Game.NextFrameActionPass;
            AnimateIcon(iconId, GrowAnimationName);
            await MachineEnvironment.Game.NextFrameActionPass;
            AnimateIcon(iconId, "default");
            await MachineEnvironment.Game.NextFrameActionPass;
        }

        private void AnimateIcon(int iconId, string eventName)
        {
            // Events go to the first child of the model's animated icon for the id, so the icon
            // must have at least one child.
            _iconModel.Icon(iconId, true).GetChildren()[0].PostStateMachineEvent(eventName);
        }

        private Task AnimateIconAsync(int iconId, string eventName)
        {
            return _iconModel.Icon(iconId, true).GetChildren()[0].PostStateMachineEventAsync(eventName);
        }

        private int ReplaceIconAtPosition(int column, int line, bool animated)
        {
            var index = GetIconIndexOnPosition(column, line);
            ReplaceIconAtIndex(index, animated);

            return index;
        }

        /// <summary>
        /// Keeps the position and id and switches only between the animated and static icon for
        /// that id.
        /// </summary>
        private void ReplaceIconAtIndex(int index, bool animated)
        {
            var icon = _gameField.DrawableIcons[index];
            _gameField.DrawableIcons[index] = new IconsInfo()
            {
                Position = icon.Position,
                Id = icon.Id,
                Icon = _iconModel.Icon(icon.Id, animated)
            };
        }

        /// <summary>
        /// A linear scan that returns the first entry within tolerance of the cell's position, or
        /// -1 when no egg is there; if two entries share a cell, the first one wins.
        /// </summary>
        private int GetIconIndexOnPosition(int column, int line)
        {
            var position = PositionOnReel(column, line);
            for (var i = 0; i < _gameField.DrawableIcons.Count; i++)
            {
                if (Vector2D.Distance(_gameField.DrawableIcons[i].Position, position) < DeltaEqualPositions)
                {
                    return i;
                }
            }

            return -1;
        }

        private void GetColumnAndReelFromPosition(Vector2D position, out int column, out int line)
        {
            column = (int)Math.Round(position.X / MachineEnvironment.ReelEngine.ReelConfig.SymbolSize.X);
            line = (int)Math.Round(position.Y / MachineEnvironment.ReelEngine.ReelConfig.SymbolSize.Y);
        }

        private string GetMultiplierState(int multiplier)
        {
            switch (multiplier)
            {
                case 2: return "double";
                case 3: return "triple";
                default: return "default";
            }
        }
    }
}
