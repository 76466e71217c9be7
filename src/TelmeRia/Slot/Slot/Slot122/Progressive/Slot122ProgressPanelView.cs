/*
 * Drives the progression panel. It shows coins, progress bars and a value icon, and animates
 * progress symbols landing on the reels of several engines. Initialize must run first, because it
 * caches the environment, slot offsets, sound nodes and videos that the other methods use.
 * IncrementProgress builds one action list: icon animations start at once, and 400 ms later bat
 * flights go from each icon's centre to the panel. After that come state-machine events, text and
 * bar updates. Flight start positions are shared through _startPositions between a flight's start
 * and its stop 1000 ms later. The entities collected in _animEntities are stopped at the end when
 * skipping is enabled.
 */
namespace TelmeRia.Slot.Slot.Slot122.Progressive {
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using TelmeRia.Core;
    using TelmeRia.Core.BaseGame;
    using TelmeRia.Shared.Slot.EnvironmentComponents;
    using TelmeRia.Shared.Slot.Events;
    using TelmeRia.Shared.Slot.MultiEngine;
    using TelmeRia.Slot.Components.ProgressPanel;
    using TelmeRia.Slot.Events.SkipEvents;
    using TelmeRia.Slot.Slot.Slot122.ReferenceObjects;
    using Monosyne;
    using Monosyne.Actions;
    using Monosyne.Actions.Interval;
    using Monosyne.Entities;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Widgets;
    using Monosyne.Utils;
    using ReelsEngine.V2ToV3Migration;
    using Slots.Common;

    internal class Slot122ProgressPanelView : ProgressPanelView {
        /// <summary>
        /// Multiplies the per-icon item count. A progress icon at list index 1 gives 2 items, which
        /// means 4 bats.
        /// </summary>
        private const int BatMultiplierCoefficient = 2;

        private readonly Slot122ReferenceFlyingBatComponent _animComponent;

        /// <summary>
        /// Runs parallel to _progressIcons per engine. The entry at the same index is the drawable
        /// that replaces a progress icon after its animation.
        /// </summary>
        private readonly List<List<int>> _emptyIcons;

        private readonly Slot122MiceObjectsGenerator _positionsGenerator;

        /// <summary>
        /// Per-engine lists of progress-symbol drawable indices. The list that contains an icon
        /// decides its engine, and the position in the list decides how many bats it launches.
        /// </summary>
        private readonly List<List<int>> _progressIcons;

        /// <summary>
        /// Keyed by an icon's centre position. An entry is added when a flight starts and removed
        /// when that flight is stopped.
        /// </summary>
        private readonly Dictionary<Vector2D, List<Vector2D>> _startPositions;

        private MultiEngineMachineEnvironment _environment;

        private List<ProgressBarNode> _progressBarCollection;

        private SoundPlayerNode _progressiveSymbolSound;

        private SoundPlayerNode _flyingBatSound;

        private List<VideoSpriteNode> _videos;

        private Vector2D[] _slotsPositions;

        /// <summary>
        /// Cached lazily. The zero vector means "not yet computed".
        /// </summary>
        private Vector2D _targetPosition;

        public Slot122ProgressPanelView(Slot122ReferenceFlyingBatComponent animComponent,
            IEventAggregator eventAggregator, List<List<int>> progressIcons, List<List<int>> emptyIcons)
            : base(eventAggregator) {
            _startPositions = new Dictionary<Vector2D, List<Vector2D>>();
            _positionsGenerator = new Slot122MiceObjectsGenerator();
            _animComponent = animComponent;
            _progressIcons = progressIcons;
            _emptyIcons = emptyIcons;
        }

        protected override string PrizeName => "prize_frame";

        protected override string CoinsTextName => "totalwin_txt_top";

        protected override string ValueTextName => "totalwin_txt_bot";

        protected override string ValueIconName => "bat_circle";

        public override void Initialize(ProgressPanelViewParameters parameters) {
            base.Initialize(parameters);
            _environment = parameters.MachineEnvironment as MultiEngineMachineEnvironment;
            // Records each "slot_{i}" node's scene position. GetIconPosition later adds this
            // offset to reel-local entity positions.
            _slotsPositions = new Vector2D[_environment.MultiReelEngines.EnginesCount];
            for (var i = 0; i < _environment.EnginesCount; i++) {
                var node = _environment.SlotScene.BfSearch<AbstractNode>($"slot_{i}");
                _slotsPositions[i] = node.TransformModel.Position;
            }

            _progressBarCollection = Panel.FindAllById<ProgressBarNode>("progress_box");
            // Each sound is the first child of a named control node in the sounds scene. If that
            // child is not a SoundPlayerNode, the result is null.
            _progressiveSymbolSound =
                _environment.SoundsScene.BfSearch<ControlNode>("progression_symbol").GetChildren().FirstOrDefault() as
                    SoundPlayerNode;
            _flyingBatSound =
                _environment.SoundsScene.BfSearch<ControlNode>("progression_flight").GetChildren().FirstOrDefault() as
                    SoundPlayerNode;
            _videos = _environment.SlotScene.FindByType<VideoSpriteNode>();
        }

        public override void InitProgress(int value, int size, double coins) {
            // Bars run from 0 to size + 1 and are set to value. For example, size 5 and value 5
            // give 5 of 6.
            SetProgressValue(0, value, size + 1);
            SetCoinsTexts(coins);
            InitializeVideos();
        }

        private void SetCoinsTexts(double coins) {
            var textValue = coins.ToCommaSeparatedStringWithFractional();
            ValueTxt.GetFormattedTextLine().Text = textValue;
            CoinsTxt.GetFormattedTextLine().Text = textValue;
        }

        private void SetProgressValue(float min, float curr, float max) {
            foreach (var ctrl in _progressBarCollection) {
                ctrl.Numeric.SetValues(min, curr, max);
            }
        }

        public override Task IncrementProgress(int value, int size, double coins, List<IconIndex> icons) {
            _animEntities.Clear();

            var actions = new List<AbstractIntervalAction>();
            AbstractIntervalAction stopPopupAction = null;

            // The inner loop advances i together with j up to icons.Count, so the outer body runs
            // once for a non-empty list and not at all for a null or empty one.
            for (var i = 0; icons != null && i < icons.Count;) {
                if (i == 0) {
                    // The popup-opened event comes first. With skipping enabled, Enabled is sent
                    // now and a matching Disabled action is kept to run at the end of the list.
                    actions.Add(new FuncIntervalAction(
                        () => { _eventAggregator.SendMessageAsync<SlotEvents.PopupIsOpened>(new SlotEvents.PopupIsOpened()); },
                        true));

                    if (_isSkipEnabled) {
                        actions.Add(new FuncIntervalAction(() => _eventAggregator.SendMessageAsync<Enabled>(), true));

                        stopPopupAction = new FuncIntervalAction(() => _eventAggregator.SendMessageAsync<Disabled>(), true);
                    }
                }

                var actionBatch = new List<AbstractIntervalAction>();
                var subAnimationActions = new List<AbstractIntervalAction>();
                var anticActions = new List<AbstractIntervalAction>();
                for (var j = 0; j < icons.Count; j++, i++) {
                    if (j == 0) {
                        // The symbol and flight sounds are added once per batch, ahead of the
                        // first icon's actions.
                        anticActions.Add(new FuncIntervalAction(() => { _progressiveSymbolSound.Play(); }, true));
                        subAnimationActions.Add(new FuncIntervalAction(() => { _flyingBatSound.Play(); }, true));
                    }

                    var icon = icons[i];
                    var engineId = GetEngineIndex(icon.DrawableIndex);
                    // Each icon's engine is found from its drawable index rather than from the
                    // icon's position, so icons from any engine can appear in one list.
                    anticActions.Add(GetIconAction(_environment.MultiReelEngines.ReelEngines[engineId], engineId, icon));
                    subAnimationActions.Add(GetFlyBallAction(_environment.MultiReelEngines.ReelEngines[engineId], icon,
                        engineId));
                }

                // Icon animations start immediately. The bat flights start in parallel after a 400
                // ms delay, while the icon animations are still playing.
                actionBatch.Add(new ParallelInterval(
                    new ParallelInterval(anticActions),
                    new SequenceInterval(
                        new EmptyIntervalAction(400),
                        new ParallelInterval(subAnimationActions)
                    )
                ));

                actions.Add(new ParallelInterval(actionBatch));
                // The value icon gets "big_win" when progress reaches size, and "anim" otherwise.
                actions.Add(new FuncIntervalAction(() => {
                    (ValueIcon as AbstractNode).PostStateMachineEvent(value == size ? "big_win" : "anim");
                }, true));

                actions.Add(new FuncIntervalAction(() => { SetCoinsTexts(coins); }, true));

                actions.Add(new FuncIntervalAction(() => { SetProgressValue(0, value, size + 1); }, true));

                // Prize "win" is posted only before completion. At completion, the "big_win" event
                // below is posted and awaited instead.
                actions.Add(new FuncIntervalAction(() => {
                    if (value != size) {
                        Prize.PostStateMachineEvent("win");
                    }
                }, true));
            }

            // This check is outside the icon loop, so a completed state still plays the prize
            // big-win even when icons is null or empty.
            if (value == size) {
                actions.Add(Prize.PostStateMachineEventAndWait("big_win"));

            }

            // stopPopupAction is set only when skipping is enabled and at least one icon was
            // processed. _animEntities was filled while GetIconAction built the actions, so the
            // stop actions cover every animated entity.
            if (stopPopupAction != null) {
                actions.AddRange(_animEntities.Select(entity => StopEntityAction(entity)));
                actions.Add(stopPopupAction);
                // At completion, the popup-opened event is sent again and the videos are torn
                // down. This happens only on the skip-enabled path.
                if (value == size) {
                    actions.Add(new FuncIntervalAction(
                        () => { _eventAggregator.SendMessageAsync<SlotEvents.PopupIsOpened>(new SlotEvents.PopupIsOpened()); },
                        true));
                    actions.Add(DeinitializeVideos());
                }
            }

            // Ensures the launcher always receives at least one action, so an empty increment
            // still yields a task.
            if (!actions.Any()) {
                actions.Add(new EmptyIntervalAction());
            }

            return ActionLauncher.StartActionsAsync(actions);
        }

        /// <summary>
        /// The work is deferred into an action so that it runs in order inside the sequence. Each
        /// video is hidden, deactivated and deinitialized.
        /// </summary>
        AbstractIntervalAction DeinitializeVideos() {
            return new FuncIntervalAction(() => {
                if (_videos == null) {
                    return;
                }

                foreach (var video in _videos) {
                    var videoSprite = video;
                    videoSprite.Visible = false;
                    videoSprite.Active = false;
                    videoSprite.Deinitialize();
                }
            }, true);
        }

        /// <summary>
        /// Only uninitialized videos are brought back, so repeated calls from InitProgress do not
        /// initialize a video twice.
        /// </summary>
        public void InitializeVideos() {
            if (_videos == null) {
                return;
            }

            foreach (var video in _videos) {
                if (!video.IsInitialized) {
                    video.Initialize();
                    video.Active = true;
                    video.Visible = true;
                }
            }
        }

        /// <summary>
        /// A null entity becomes a no-op. Otherwise, at run time the entity's drawable index is
        /// read through engine 0's component index, the engine is resolved from it, and that icon's
        /// sound and default animation are stopped.
        /// </summary>
        private AbstractIntervalAction StopEntityAction(Entity entity) {
            if (entity == null) {
                return new EmptyIntervalAction();
            }

            return new FuncIntervalAction(() => {
                var drawablePath = _environment.MultiReelEngines.ReelEngines[0].EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);
                var icon = entity.Get<int>(drawablePath);
                var engineId = GetEngineIndex(icon);
                _environment.MultiReelEngines.ReelEngines[engineId].IconModel.GetIconSound(icon)?.Stop();
                _environment.MultiReelEngines.ReelEngines[engineId].StopAnimation(entity, string.Empty);
            }, true);
        }

        /// <summary>
        /// A missing stopped entity gives an empty action. The item count and start positions are
        /// worked out when the action runs, not when it is built.
        /// </summary>
        private AbstractIntervalAction GetFlyBallAction(ReelEngine engine, IconIndex icon, int engineId) {
            var entity = engine.GetStopedEntity(icon.Reel, icon.Line);
            if (entity != null) {
                return new SequenceInterval(
                    new FuncIntervalAction(() => {
                        var itemsCount = GetItemsCount(icon, engineId);
                        itemsCount *= BatMultiplierCoefficient;
                        var iconPosition = GetIconPosition(engine, entity, engineId);
                        var startPositions = _positionsGenerator.GenerateMiceStartPositions(iconPosition,
                                engine.InternalConfig.SymbolSize,
                                itemsCount);
                        // If a flight at the same icon position is still active, its start
                        // positions are kept and reused, and the new ones are discarded.
                        if (!_startPositions.ContainsKey(iconPosition)) {
                            _startPositions.Add(iconPosition, startPositions);
                        }

                        foreach (var it in _startPositions[iconPosition]) {
                            // Flights from engines other than 0 get a 250 ms start offset.
                            _animComponent.StartAnimation(iconPosition, it, GetTargetPosition(), engineId == 0 ? 0 : 250);
                        }
                    }, true),
                    new EmptyIntervalAction(1000),
                    new FuncIntervalAction(() => {
                        // After 1000 ms the same centre is computed again to find the key, every
                        // flight from it is stopped, and the entry is removed.
                        var iconPosition = GetIconPosition(engine, entity, engineId);
                        foreach (var it in _startPositions[iconPosition]) {
                            _animComponent.StopAnimation(iconPosition, it, GetTargetPosition());
                        }

                        _startPositions.Remove(iconPosition);
                    }, true)
                );
            }

            return new EmptyIntervalAction();
        }

        /// <summary>
        /// The entity is added to _animEntities when the action is built. The action plays the
        /// icon's default ("" key) animation for its stated duration, stops it, then swaps the
        /// entity's drawable for the matching empty icon.
        /// </summary>
        private AbstractIntervalAction GetIconAction(ReelEngine engine, int engineId, IconIndex iconData) {
            var entity = engine.GetStopedEntity(iconData.Reel, iconData.Line);
            if (entity != null) {
                _animEntities.Add(entity);
                var maxTime =
                    _environment.MultiIconModels[engineId].Icon(iconData.DrawableIndex)
                        .GetActions()[string.Empty].DurationInMilliseconds;

                // The DrawableIndex component index is taken from engine 0 and used for every
                // engine's entities.
                var drawableIndex = _environment.MultiReelEngines.ReelEngines[0].EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);
                return new SequenceInterval(
                    new FuncIntervalAction(() => {
                        _environment.MultiReelEngines.ReelEngines[engineId].StartAnimation(entity, string.Empty);
                    }, true),
                    new EmptyIntervalAction(maxTime),
                    new FuncIntervalAction(() => {
                        _environment.MultiReelEngines.ReelEngines[engineId].StopAnimation(entity, string.Empty);
                    }, true),
                    new FuncIntervalAction(() => {
                        var index = _progressIcons[engineId].IndexOf(iconData.DrawableIndex);
                        // An icon missing from the engine's progress list falls back to the first
                        // empty icon.
                        if (index == -1) {
                            index = 0;
                        }

                        entity.Set(drawableIndex, _emptyIcons[engineId][index]);
                    }, true)
                );
            }

            return new EmptyIntervalAction();
        }

        /// <summary>
        /// Returns the first engine whose progress list contains the icon, or 0 if none does.
        /// </summary>
        private int GetEngineIndex(int iconId) {
            for (var i = 0; i < _progressIcons.Count; i++) {
                if (_progressIcons[i].IndexOf(iconId) != -1) {
                    return i;
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns the icon's position in the engine's list plus one, or 0 if it is absent, which
        /// means no bats. For example, index 2 gives 3 items, which becomes 6 bats.
        /// </summary>
        private int GetItemsCount(IconIndex icon, int engineId) {
            var index = _progressIcons[engineId].IndexOf(icon.DrawableIndex);
            if (index == -1) {
                return 0;
            }

            return index + 1;
        }

        private Vector2D GetTargetPosition() {
            // Computes and caches the sum of the value icon's position and the
            // "progress_bar_holder" node's position.
            if (_targetPosition.X == 0f && _targetPosition.Y == 0f) {
                _targetPosition = (ValueIcon as AbstractNode).TransformModel.Position +
                                  _environment.SlotScene.BfSearch<AbstractNode>("progress_bar_holder")
                                      .TransformModel.Position;
            }

            return _targetPosition;
        }

        /// <summary>
        /// Gives the icon's centre in slot-scene space: slot offset plus entity position plus half
        /// the symbol size. For example, (100,0) + (50,200) + (60,50) for a 120×100 symbol gives
        /// (210,250).
        /// </summary>
        private Vector2D GetIconPosition(ReelEngine engine, Entity entity, int engineId) {
            var slotOffset = _slotsPositions[engineId];
            var iconOffset =
                entity.Get<Vector2D>(engine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.Position));
            var pos = slotOffset + iconOffset;
            pos.X += engine.ReelConfig.SymbolSize.X / 2f;
            pos.Y += engine.ReelConfig.SymbolSize.Y / 2f;
            return pos;
        }
    }
}
