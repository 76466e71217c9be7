/*
 * Plays the cloning feature after a winning spin. The win lines explode, a respin is requested,
 * and the reel positions that differ between the stop response and the respin are worked out. A
 * flying item then travels from the box icon on column 2 to each of those positions, followed by
 * praise and the respin win. Run builds one action sequence and holds the runner's awaiter until
 * it ends; its last step is _currentAnimation, whose Beginning event drives the async cloning
 * walk. Recovery replays the same animation through the RespinRecovery state, sharing Respin,
 * _cloningPositions and the cancellation source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Common.Events;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.Praise;
using static TelmeRia.Slot.Components.Praise.PraiseEvents;
using TelmeRia.Slot.Slot.Slot83.Respin;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;
using Index = Monosyne.Entities.Index;

namespace TelmeRia.Slot.Slot.Slot83
{
    internal class Slot83IconsCloningComponent : SlotComponent, IRunnerComponent
    {
        #region Constants

        private const string FlyPattern = "fly_{0}";
        private const string BoomPattern = "boom_{0}";

        #endregion

        #region Properties

        /// <summary>
        /// Holds the latest respin response, or the recovery respin after UpdateCloningPositions;
        /// it is null when the request returned nothing, which makes the cloning walk exit at once.
        /// </summary>
        public SpinResponse Respin { get; private set; }

        /// <summary>
        /// Exposes the WaitAction whose Beginning event starts the cloning walk, so callers can
        /// place it inside an action sequence.
        /// </summary>
        public AbstractIntervalAction Animation
        {
            get { return _currentAnimation; }
        }

        #endregion

        #region Fields

        private Slot83GameStateMachine<SpinResponse> _stateMachine;
        private BaseReelsGame _reelsGame;
        private Slot83RespinRequestor _respinRequestor;
        private Slot83Utils _utils;
        private WaitAction _currentAnimation;
        private GameEnvironment _gameEnvironment;
        private IIconModel _iconModel;
        private ReelEngine _reelEngine;
        /// <summary>
        /// Each entry is (column, row, target icon index): the first two locate the reel entity and
        /// the third is the icon it becomes after the boom.
        /// </summary>
        private List<Tuple<int, int, int>> _cloningPositions = new List<Tuple<int, int, int>>();
        private IGameSession _gameSession;
        private Vector2D _iconsOffset;
        private Vector2D _iconsCenterOffset;
        private Vector2D _manOffset;
        private ControlNode _flyItem;
        private ControlNode _boomObject;
        private ControlNode _glowBg;
        private Index _positionIndex;
        private Index _drawIdx;

        /// <summary>
        /// Durations in milliseconds, read once in Initialize from the icon scenes' own actions so
        /// the code waits exactly as long as each animation lasts.
        /// </summary>
        private int _cloningAnimIconDuration;
        private int _drop0Duration;
        private int _drop1Duration;
        private int _finalManDuration;

        private GameComponent _slotScene;
        private GameComponent _sounds;

        private CheatArea.AbstractCheatArea _cheatArea;
        private ControlNode _bgSound;
        private ControlNode _throwIconSound;
        private ControlNode _transferIconSound;
        private ControlNode _fsBgSound;

        private CancellationTokenSource _cancellationTokenSource;
        private Slot83ActionPlanBuilder _actionPlanBuilder;
        private Monosyne.Actions.ActionActivator _actionActivator;

        #endregion

        protected override Core.BaseGame.GameStateMachine.IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            // Assigns _stateMachine as a side effect; Subscribe, Unsubscribe and most other
            // methods depend on this having run first.
            return _stateMachine = ((GameEnvironment)MachineEnvironment).GetGameStateMachine<Slot83GameStateMachine<SpinResponse>>();
        }

        public override void Load(LoadContext context)
        {
            // Load only stores context objects and builds the respin requestor; Initialize must
            // run afterwards because it reads these fields and calls _respinRequestor.Initialize.
            _sounds = context.SoundsScene;
            _slotScene = context.Scene;
            _gameSession = context.GameSession;
            _gameEnvironment = context.GameEnvironment;
            _reelsGame = context.ReelsGame;
            _cancellationTokenSource = context.CancellationTokenSource;
            _respinRequestor = new Slot83RespinRequestor(context.PluginFeatures, context.SlotRequestFacade, context.GameService, context.GameInfo, ((GameEnvironment)context.GameEnvironment).ResponseConverter, _cancellationTokenSource);
        }

        public override void Subscribe()
        {
            base.Subscribe();

            _stateMachine.RespinRecovery.Entered += RespinRecoveryOnParamedEntered;
        }

        public override void Unsubscribe()
        {
            // _stateMachine is assigned only in GetStateMachineInternal, so the guard keeps
            // Unsubscribe from throwing when that never ran.
            if (_stateMachine != null)
            {
                _stateMachine.RespinRecovery.Entered -= RespinRecoveryOnParamedEntered;
            }

            base.Unsubscribe();
        }

        public override void Initialize()
        {
            _cheatArea = MachineEnvironment.CheatArea;
            _respinRequestor.Initialize(MachineEnvironment.BetManager);
            _utils = Slot83Utils.Create();
            _currentAnimation = new WaitAction();
            // The cloning walk is driven by this event rather than by the action itself, so it
            // runs asynchronously alongside whatever sequence contains _currentAnimation.
            _currentAnimation.Beginning += CurrentAnimationOnBeginning;
            _iconModel = _gameEnvironment.IconModel;
            _reelEngine = _reelsGame.ReelEngine;
            // Icon 15's scene supplies the placeholder offset and the drop and final durations; a
            // missing node or action here throws during Initialize.
            ControlNode drawingControlNode = _iconModel.Icon(15) as ControlNode;
            _manOffset = drawingControlNode.BfSearch<ControlNode>("drop_man_placeholder").TransformModel.Position;

            _drop0Duration = (int)((AbstractIntervalAction)drawingControlNode.Actions["drop_0"]).DurationInMilliseconds;
            // _drop1Duration is the length of "drop_2", the animation it is later timed against in
            // the loop.
            _drop1Duration = (int)((AbstractIntervalAction)drawingControlNode.Actions["drop_2"]).DurationInMilliseconds;
            _finalManDuration = (int)((AbstractIntervalAction)drawingControlNode.Actions["final_anim"]).DurationInMilliseconds;

            ControlNode cloningControlNode = _iconModel.Icon(3) as ControlNode;
            // Icon 3's unnamed action is the same animation StartCloningAnimation plays with an
            // empty name, so the glow stays up for exactly that length.
            _cloningAnimIconDuration = (int)(cloningControlNode.Actions[string.Empty] as AbstractIntervalAction).DurationInMilliseconds;

            ControlNode iconsHolder = _slotScene.BfSearch<ControlNode>("icons_holder");
            _iconsOffset = iconsHolder.TransformModel.Position;
            _flyItem = _slotScene.BfSearch<ControlNode>("fly_object");
            _boomObject = _slotScene.BfSearch<ControlNode>("final_boom");
            Size iconSize = iconsHolder.BfSearch<ControlNode>("slot_start").BoundingRect.Size();
            // Half the slot_start cell size, added to an entity's top-left position to reach its
            // centre; a 200x160 cell gives (100, 80).
            _iconsCenterOffset = new Vector2D(iconSize.Width * 0.5f, iconSize.Height * 0.5f);
            _glowBg = _slotScene.BfSearch<ControlNode>("glow_bg");
            _positionIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Position);
            _drawIdx = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            _bgSound = _sounds.BfSearch<ControlNode>("mgsh_bg_sound");
            _throwIconSound = _sounds.BfSearch<ControlNode>("throw_icon_sound");
            _transferIconSound = _sounds.BfSearch<ControlNode>("icon_transf");
            _fsBgSound = _sounds.BfSearch<ControlNode>("fs_sound");

            _actionPlanBuilder = _gameEnvironment.GetActionPlanBuilder<Slot83ActionPlanBuilder>();

            // One activator serves both Run and recovery; starting a new sequence replaces
            // whichever action it held before.
            _actionActivator = new ActionActivator(_slotScene.Game.FramePulse);
        }

        private void PlaySound(ControlNode sceneObject)
        {
            // Posting "default" first resets the sound's state machine, so "on" restarts the sound
            // even if it was already playing.
            sceneObject.PostStateMachineEvent("default");
            sceneObject.PostStateMachineEvent("on");
        }

        private void StopSound(ControlNode sceneObject)
        {
            sceneObject.PostStateMachineEvent("default");
        }

        /// <summary>
        /// async void gives a caller no task to observe, so the cancellation exceptions from the
        /// waits are caught at the bottom instead of escaping.
        /// </summary>
        private async void CurrentAnimationOnBeginning()
        {
            try
            {
                // The token is read again after every await because the source can be cancelled
                // while the method is suspended; each check ends the walk early.
                var token = _cancellationTokenSource.Token;
                if (token.IsCancellationRequested)
                {
                    return;
                }

                _currentAnimation.Skip = false;
                PlaySound(_bgSound);
                EnableCheatArea(false);
                // Remembers whether the free-spin music was playing so it is switched back on only
                // in that case, on both the early-exit path and the normal finish.
                bool isStoppedFsBgSound = false;
                if (_fsBgSound.GetActiveStateId() == "on")
                {
                    isStoppedFsBgSound = true;
                    _fsBgSound.PostStateMachineEvent("default");
                }

                // Announces a zero win before cloning; the real respin amount is sent only after
                // all animations finish.
                MachineEnvironment.EventAggregator.SendMessageAsync(new SlotEvents.Win(0, 0));
                // The box is the stopped entity in column 2 at the first row holding icon 15 or 3,
                // as found by GetRowIndex.
                Entity boxEntity = _reelEngine.GetStopedEntity(2, GetRowIndex());
                // With no box or no respin there is nothing to animate, so the state changed above
                // is restored and Skip is set as on a normal finish.
                if (boxEntity == null || Respin == null)
                {
                    EnableCheatArea(true);
                    StopSound(_bgSound);
                    if (isStoppedFsBgSound)
                    {
                        _fsBgSound.PostStateMachineEvent("on");
                    }

                    _currentAnimation.Skip = true;
                    return;
                }

                await StartCloningAnimation();
                token = _cancellationTokenSource.Token;
                if (token.IsCancellationRequested)
                {
                    return;
                }

                // Switches the box to icon 15 so the drop and final animations of that icon can
                // play on it.
                boxEntity.Set(_drawIdx, 15);
                var manPosition = boxEntity.Get<Vector2D>(_positionIndex);
                // One flight per cloning position, done strictly in order: each waits for the man
                // and boom animations before the next begins.
                for (int i = 0; i < _cloningPositions.Count; i++)
                {
                    var iconInfo = _cloningPositions[i];

                    // The fly item starts each flight from the box position plus the icons holder
                    // offset and the placeholder offset.
                    SetPosition(_flyItem, manPosition);
                    _reelEngine.StopAnimation(boxEntity, "static_anim");
                    _reelEngine.StartAnimation(boxEntity, "drop_0");

                    var clonedEntity = _reelEngine.GetStopedEntity(iconInfo.Item1, iconInfo.Item2);
                    if (_cancellationTokenSource.Token.IsCancellationRequested)
                    {
                        return;
                    }

                    // A position without a stopped entity is skipped, and the box goes back to its
                    // static animation before the next entry.
                    if (clonedEntity == null)
                    {
                        _reelEngine.StopAnimation(boxEntity, "drop_0");
                        _reelEngine.StartAnimation(boxEntity, "static_anim");
                        continue;
                    }

                    var entityPosition = clonedEntity.Get<Vector2D>(_positionIndex);
                    var endPosition = entityPosition + _iconsOffset + _iconsCenterOffset;
                    var startPosition = _flyItem.TransformModel.Position;

                    // The curve's control point is halfway across in X at Y 0; start (100, 300)
                    // and end (500, 200) give (300, 0).
                    var middlePosition = new Vector2D((startPosition.X + endPosition.X) * 0.5f, 0f);

                    await GameTimer.Wait(_drop0Duration, token: _cancellationTokenSource.Token);

                    token = _cancellationTokenSource.Token;
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }

                    // This timer starts before drop_2 plays, so the man animation runs alongside
                    // the flight and boom rather than after them.
                    Task manAnimation = GameTimer.Wait(_drop1Duration, token: _cancellationTokenSource.Token);
                    _reelEngine.StopAnimation(boxEntity, "drop_0");
                    _reelEngine.StartAnimation(boxEntity, "drop_2");

                    PlaySound(_throwIconSound);

                    // Chooses the fly sprite state and returns its length, which becomes the
                    // duration of the Bezier move.
                    int flyingDuration = SetFlyItemSkin(iconInfo.Item1, iconInfo.Item3);

                    await _flyItem.QuadraticBezierMoveAsync(flyingDuration, startPosition, middlePosition, endPosition);

                    token = _cancellationTokenSource.Token;
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }

                    // The target entity's drawable index is set to -1 while the boom plays, and
                    // only afterwards to the new icon.
                    clonedEntity.Set(_drawIdx, -1);

                    _flyItem.PostStateMachineEvent("default");
                    // The boom is started but not awaited yet; the loop first waits for the man
                    // timer, resets the box, then waits for the boom.
                    Task boomAnimationTask = BoomAnimation(endPosition, iconInfo.Item3);
                    await manAnimation;

                    token = _cancellationTokenSource.Token;
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }

                    _reelEngine.StopAnimation(boxEntity, "drop_2");
                    _reelEngine.StartAnimation(boxEntity, "static_anim");

                    await boomAnimationTask;

                    token = _cancellationTokenSource.Token;
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }

                    // The entity now shows the respin's icon for this position, making the clone
                    // visible.
                    clonedEntity.Set(_drawIdx, iconInfo.Item3);
                }

                token = _cancellationTokenSource.Token;
                if (token.IsCancellationRequested)
                {
                    return;
                }

                _reelEngine.StopAnimation(boxEntity, "static_anim");
                _reelEngine.StartAnimation(boxEntity, "final_anim");
                // This wait takes no token, so cancellation during it is noticed only by the check
                // that follows.
                await GameTimer.Wait(_finalManDuration);

                token = _cancellationTokenSource.Token;
                if (token.IsCancellationRequested)
                {
                    return;
                }

                _reelEngine.StopAnimation(boxEntity, "final_anim");
                // Positions are cleared once all flights are done so a later recovery or run
                // starts from a fresh list.
                _cloningPositions.Clear();

                // Waits for whichever handler completes the praise event's task before the box
                // returns to icon 3.
                await PlayApplauseAnimation();

                token = _cancellationTokenSource.Token;
                if (token.IsCancellationRequested)
                {
                    return;
                }

                boxEntity.Set(_drawIdx, 3);

                EnableCheatArea(true);

                StopSound(_bgSound);

                if (isStoppedFsBgSound)
                {
                    _fsBgSound.PostStateMachineEvent("on");
                }

                _currentAnimation.Skip = true;
                // The balance is raised by the respin win only for a live respin; in recovery the
                // addition is skipped and the recovery respin is cleared afterwards.
                if (_utils.RecoveryReSpin == null)
                {
                    UserStatusEventModel.Aggregator.SendMessageAsync(new UserStatusMessage(_gameSession.ServerBalance.Balance + Respin.WinAmount), null);
                }
                // Copies the respin win into the stop response so later states read the combined
                // result.
                _stateMachine.Stop.CurrentResponse.WinAmount = Respin.WinAmount;
                MachineEnvironment.EventAggregator.SendMessageAsync(new SlotEvents.Win(Respin.WinAmount, 0));
                _utils.ResetRecoveryReSpin();
            }
            catch (System.Threading.Tasks.TaskCanceledException)
            {
            }
            catch (System.OperationCanceledException)
            {
            }
        }

        private Task PlayApplauseAnimation()
        {
            // The event carries its own Task, returned so the caller waits on whatever completes
            // it.
            ShowPraiseEvent evt = new ShowPraiseEvent();
            MachineEnvironment.EventAggregator.SendMessageAsync(evt);

            return evt.Task;
        }

        private async Task StartCloningAnimation()
        {
            // Uses the same box lookup as the walk; with no box the intro animation is skipped
            // silently.
            Entity boxEntity = _reelEngine.GetStopedEntity(2, GetRowIndex());
            if (boxEntity == null)
            {
                return;
            }

            // Shows icon 3 on the box and plays its unnamed animation with the glow background for
            // the length measured in Initialize.
            boxEntity.Set(_drawIdx, 3);
            _reelEngine.StartAnimation(boxEntity, string.Empty);

            _glowBg.PostStateMachineEvent("show");
            await GameTimer.Wait(_cloningAnimIconDuration);

            var token = _cancellationTokenSource.Token;
            if (token.IsCancellationRequested)
            {
                return;
            }

            _reelEngine.StopAnimation(boxEntity, string.Empty);
            _glowBg.PostStateMachineEvent("default");
        }

        private int GetRowIndex()
        {
            // Defaults to row 0 when column 2 holds neither icon 15 nor 3; for a column of [7, 3,
            // 9] the result is 1.
            int rowIndex = 0;
            var response = _stateMachine.Stop.CurrentResponse;
            for (int i = 0; i < response.ViewReels[2].Count; i++)
            {
                var iconIndex = response.ViewReels[2][i];
                if (iconIndex == 15 || iconIndex == 3)
                {
                    rowIndex = i;
                    break;
                }
            }

            return rowIndex;
        }

        public async Task RespinRequest()
        {
            SpinResponse respinResponse = await _respinRequestor.DoRespinRequest();
            // Respin is stored even when null, which makes the walk and the request step stop
            // early.
            Respin = respinResponse;
            if (respinResponse == null)
            {
                // A null response turns the feature off; a response that needs no cloning leaves
                // _cloningPositions as Run cleared it, empty.
                _utils.IsRunCloning = false;
            }
            else if (Slot83Utils.IsNeedRunCloning(respinResponse))
            {
                UpdateCloningPositions(respinResponse);
            }
        }

        public void UpdateCloningPositions(SpinResponse response = null)
        {
            // Without an argument the recovery respin is used, so in recovery RecoveryReSpin must
            // be set or the next line throws.
            Respin = response ?? _utils.RecoveryReSpin;
            // Positions come from comparing the respin reels with the stop response reels.
            _cloningPositions = _respinRequestor.GetCloningPotitions(Respin.ViewReels, _stateMachine.Stop.CurrentResponse.ViewReels);
        }

        private void SetPosition(ControlNode item, Vector2D position)
        {
            // Adds the same offsets as the man placeholder, so the item appears over the box's
            // drop position.
            item.TransformModel.Position = position + _iconsOffset + _manOffset;
        }

        private Task BoomAnimation(Vector2D position, int index)
        {
            PlaySound(_transferIconSound);
            _boomObject.TransformModel.Position = position;
            int boomItemIndex = GetFlyItemIndex(index);
            string boomState = string.Format(BoomPattern, boomItemIndex);

            // Resetting to "default" first restarts the boom even if the same state was just
            // played.
            _boomObject.PostStateMachineEvent("default");
            // Waits for only 70% of the boom state, letting the loop move on before the boom ends;
            // a 1000 ms state gives 700 ms.
            int duration = (int)(_boomObject.FindStateDuration(boomState) * 0.7f);
            _boomObject.PostStateMachineEvent(boomState);

            return GameTimer.Wait(duration);
        }

        private int SetFlyItemSkin(int columnIndex, int iconIndex)
        {
            int spriteIndex = GetFlyItemIndex(iconIndex);
            string state = string.Format(FlyPattern, spriteIndex);
            // Columns past the middle flip a real sprite, so icon 4 in column 4 gives "fly_5_flip"
            // when 5 is a listed fly index; sprite 0 never flips.
            if (columnIndex > 2 && spriteIndex > 0)
            {
                state += "_flip";
            }

            // The duration is read before the state is posted so it can drive the Bezier move.
            int duration = (int)_flyItem.FindStateDuration(state);
            _flyItem.PostStateMachineEvent("default");
            _flyItem.PostStateMachineEvent(state);

            return duration;
        }

        private static int GetFlyItemIndex(int iconIndex)
        {
            // Sprite indices are one above icon indices; any result not listed in FLY_ITEM_INDEXES
            // falls back to sprite 0.
            int flyItemIndex = iconIndex + 1;
            if (!Slot83Constants.FLY_ITEM_INDEXES.Contains(flyItemIndex))
            {
                flyItemIndex = 0;
            }

            return flyItemIndex;
        }

        public void Run(Awaiter<bool> awaiter)
        {
            // When cloning is off, Run returns without touching the awaiter, so the runner
            // continues immediately.
            if (!_utils.IsRunCloning)
            {
                return;
            }

            var spinResponse = _stateMachine.Stop.CurrentResponse;
            // Cloning needs winning lines to explode; with none the feature is switched off below
            // and the awaiter is left untouched.
            if (spinResponse?.WinLines != null && spinResponse.WinLines.Count > 0)
            {
                // This reference is released by the sequence's Done handler, holding the runner
                // until every step, including the cloning walk, has finished.
                awaiter.AddRef();

                MachineEnvironment.EventAggregator.SendMessageAsync(new SlotEvents.PopupIsOpened());
                EnableCheatArea(false);
                // Clears positions from any earlier round; RespinRequest fills them again only
                // when the new respin needs cloning.
                _cloningPositions.Clear();
                var expPlan = _actionPlanBuilder.BuildCustomLinesAnimation(spinResponse.WinLines, spinResponse.ViewReels);
                List<AbstractIntervalAction> cloningActions = new List<AbstractIntervalAction>
                {
                    new FuncIntervalAction(
                        () => { MachineEnvironment.EventAggregator.SendMessageAsync<SlotEvents.PopupIsOpened>(); },
                        useEndOfFrame: true),
                    _utils.TwinkAction,

                    // Exploding icons and lines
                    expPlan,
                    Core.BaseGame.ActionPlans.Line.ClearLines(_gameEnvironment.LineRenderObject),

                    // Respin request and Clone icons
                    new FuncIntervalAction(async () =>
                    {
                        var token = _cancellationTokenSource.Token;
                        if (token.IsCancellationRequested)
                        {
                            return;
                        }

                        await RespinRequest();

                        token = _cancellationTokenSource.Token;
                        if (token.IsCancellationRequested)
                        {
                            return;
                        }

                        if (Respin == null)
                        {
                            return;
                        }

                        // Update user balance
                        UserStatusEventModel.Aggregator.SendMessageAsync(new UserStatusMessage(_gameSession.ServerBalance.Balance - Respin.WinAmount));

                        // The free-spin counter changes only when something will actually be
                        // cloned: a count of 1 drops to 0, and at 0 the respin win is added to
                        // FreeSpinsAmount.
                        if (_cloningPositions.Count > 0)
                        {
                            if (spinResponse.FreeSpins.Count > 0)
                            {
                                spinResponse.FreeSpins.Count--;
                            }

                            if (spinResponse.FreeSpins.Count == 0)
                            {
                                spinResponse.FreeSpinsAmount += Respin.WinAmount;
                            }
                        }
                    }, useEndOfFrame: true),

                    // Cloning animations
                    _currentAnimation
                };

                // The closing popup event is added only when the spin is not on its last free
                // spin, not a bonus or scatter, and not the start of free spins.
                if (spinResponse.FreeSpins.Count != 1 && !spinResponse.IsBonus && !spinResponse.IsScatter && !spinResponse.FreeSpins.IsBegin)
                {
                    cloningActions.Add(new FuncIntervalAction(() => { MachineEnvironment.EventAggregator.SendMessageAsync<SlotEvents.PopupIsClosed>(); }, useEndOfFrame: true));
                }

                var sequence = new SequenceInterval(cloningActions);
                // Releasing here balances the AddRef above once the whole sequence has run.
                sequence.Done += awaiter.Release;

                _actionActivator.Action = sequence;
                _actionActivator.Start();

                return;
            }

            _utils.IsRunCloning = false;
        }

        private void RespinRecoveryOnParamedEntered()
        {
            // Recovery opens the popup, rebuilds positions from the recovery respin and replays
            // the cloning animation before closing it.
            MachineEnvironment.EventAggregator.SendMessageAsync<SlotEvents.PopupIsOpened>();
            UpdateCloningPositions();
            var actions = new List<AbstractIntervalAction>
            {
                Animation,
                new FuncIntervalAction(() =>
                {
                    MachineEnvironment.EventAggregator.SendMessageAsync<SlotEvents.PopupIsClosed>();
                }, useEndOfFrame: true)
            };

            // Without free spins the game resumes, and the regular line animation is attached to
            // the MagicShowRespinToIdle transition; with free spins the custom lines play and
            // clear before resuming.
            if (_stateMachine.InitGame.CurrentResponse.TotalFreeSpins == 0)
            {
                actions.Add(new FuncIntervalAction(() => { _stateMachine.Resume(); }, useEndOfFrame: true));
                var regularSpinAction = _actionPlanBuilder.BuildRegularLineAnimation(Respin.WinLines, Respin.ViewReels, _reelsGame.GameConfig.RegularSpinConfig, _gameEnvironment.RegularSpinSoundModel);

                StartRestoreActions(actions);

                _stateMachine.MagicShowRespinToIdle.TransitionAction = regularSpinAction;
            }
            else
            {
                actions.Add(_actionPlanBuilder.BuildCustomLinesAnimation(Respin.WinLines, Respin.ViewReels));
                actions.Add(Core.BaseGame.ActionPlans.Line.ClearLines(_gameEnvironment.LineRenderObject));
                actions.Add(new FuncIntervalAction(() => { _stateMachine.Resume(); }, useEndOfFrame: true));

                StartRestoreActions(actions);
            }
        }

        private void StartRestoreActions(List<AbstractIntervalAction> actions)
        {
            var sequence = new SequenceInterval(actions);
            // Uses the shared activator, so a restore sequence replaces any sequence Run started.
            _actionActivator.Action = sequence;
            _actionActivator.Start();
        }

        private void EnableCheatArea(bool enable)
        {
            // Both flags are set together so the cheat area is either fully usable or fully
            // blocked.
            _cheatArea.Disabled = !enable;
            _cheatArea.Active = enable;
        }
    }
}
