/*
 * Plays a doubloon celebration and opens the jackpot popup when a spin response carries
 * progressive checkpoints. When the MakeRequest state is entered, OnMakeRequestParamEntered reads
 * the response, sets _isWin, works out _prizePool and counts doubloon symbols. As each reel stops,
 * OnReelStopped starts the "repeated" animation on that reel's doubloons and keeps the entities in
 * _entities. Run then plays a rotation animation reel by reel over those positions, stops the
 * entity animations, awaits the popup and sends a Win message. Accelerate clears the flags for the
 * next spin, and Load must run before Initialize, which sizes _entities from the params Load
 * stores.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Slot.Events;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Events.FooterEvents;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.SlotCommon;
using MinigameEngine;
using Monosyne;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Ext;
using ReelsEngine.Components;
using ReelsEngine.ReelsSceneObjects;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.StagesBase;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot101.Jackpot
{
    internal class Slot101JackpotIconComponent : EnvironmentComponent, IRunnerComponent, IListener<StopPressed>, IListener<Accelerate>
    {
        private readonly IMachineOpenPopupManager _machineOpenPopupManager;
        private readonly IStageHolder _stageHolder;

        private ReelEngine _reelEngine;
        private IGraphicsSlotParams _slotParams;
        private SlotPopupController _slotPopupController;
        private CancellationTokenSource _cancellationTokenSource;
        private GameComponent _slotScene;
        /// <summary>
        /// Doubloon entities indexed [reel, row]. OnReelStopped fills them and
        /// StopEntitiesAnimation empties them, and a null cell means nothing is animating there.
        /// </summary>
        private Entity[,] _entities;
        /// <summary>
        /// Two rotation animations used in turn: Run gives even reel indices the first and odd ones
        /// the second.
        /// </summary>
        private RotationInfo _firstRotationInfo;
        private RotationInfo _secondRotationInfo;
        private SpinResponse _response;
        /// <summary>
        /// Set by StopPressed and cleared only by Accelerate, so it lasts until the next spin
        /// starts.
        /// </summary>
        private bool _isByUserStopped;
        /// <summary>
        /// Set by a response with checkpoints and cleared only by Accelerate; a later response
        /// without checkpoints does not clear it.
        /// </summary>
        private bool _isWin;
        private long _prizePool;
        private int _doubloonCount;
        /// <summary>
        /// Half the length of the default action of icon 17, in milliseconds. Run waits this long
        /// after each reel that has doubloons and once more before the popup.
        /// </summary>
        private int _rotationDelay;

        public Slot101JackpotIconComponent(IMachineOpenPopupManager machineOpenPopupManager, IStageHolder stageHolder)
        {
            _machineOpenPopupManager = machineOpenPopupManager;
            _stageHolder = stageHolder;
        }

        public override void Subscribe()
        {
            MachineEnvironment.EventAggregator.AddListener(this);
            // The ReelStoped handler is attached later, in ProcessEnvironment, because the reel
            // engine is only fetched there.
            GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequestParamEntered;
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);

            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequestParamEntered;
            }

            // The reel engine is null if ProcessEnvironment never ran, so the handler is detached
            // only when it was attached.
            if (_reelEngine != null)
            {
                _reelEngine.ReelStoped -= OnReelStopped;
            }
        }

        public override void Initialize()
        {
            base.Initialize();
            // Depends on _slotParams, which Load stores, so Load has to come first.
            _entities = new Entity[_slotParams.ReelCount, _slotParams.LineCount];
            _slotPopupController = new SlotPopupController(MachineEnvironment.EventAggregator);
        }

        public override void Load(LoadContext context)
        {
            _slotScene = context.Scene;
            _slotParams = context.SlotParams;
            _cancellationTokenSource = context.CancellationTokenSource;
        }

        public override void ProcessEnvironment()
        {
            _reelEngine = MachineEnvironment.ReelEngine;
            _reelEngine.ReelStoped += OnReelStopped;

            var animHolder = _slotScene.FindById<ContainerNode>(_slotParams.ResourceConvention.AnimIconHolderName);
            // The string.Empty key selects the icon's default action; an action of 1000 ms gives a
            // 500 ms delay.
            _rotationDelay = (int)(_reelEngine.IconModel.Icon(17).GetActions()[string.Empty].DurationInMilliseconds * .5f);
            // Each RotationInfo adds its own IconsNode child to the anim holder, so every call
            // here adds a node to the scene.
            _firstRotationInfo = new RotationInfo((ControlNode)_reelEngine.IconModel.Icon(17), animHolder);
            _secondRotationInfo = new RotationInfo((ControlNode)_reelEngine.IconModel.Icon(18), animHolder);
        }
        private void OnMakeRequestParamEntered(SpinResponse current, SpinResponse previous)
        {
            // The response is kept even without a jackpot, because Run later adds its WinAmount to
            // the prize.
            _response = current;
            if (current?.ProgressiveStates is List<ProgressiveState> progressiveStates)
            {
                foreach (var progressive in progressiveStates)
                {
                    // Progressives without checkpoints are skipped, and the return further down
                    // means only the first one with checkpoints is used.
                    if (progressive.checkpoints == null) continue;
                    _isWin = true;
                    var doubloonMultiplayer = .0;
                    // Defaults apply when a checkpoint type is missing: the bet multiplier is 1
                    // and the pool part is 0.
                    var betCoinMultiplayer = 1.0;

                    foreach (var checkpoints in progressive.checkpoints)
                    {
                        switch (checkpoints.winType)
                        {
                            case "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE":
                                betCoinMultiplayer = checkpoints.ValueAsDouble();
                                break;

                            case "COLLECT_COINS_PRIZE_POOL":
                                doubloonMultiplayer = checkpoints.ValueAsDouble();
                                break;
                        }
                    }

                    // With a total bet of 200, a bet multiplier of 5 and a pool value of 300, the
                    // result is 200*5+300 = 1300. The cast to long drops any fraction.
                    _prizePool = (long)(current.GetTotalBet() * betCoinMultiplayer + doubloonMultiplayer);

                    _doubloonCount = 0;
                    // Counts doubloons across every visible reel and row of the response. The
                    // count goes to the popup.
                    foreach (var list in current.ViewReels)
                    {
                        foreach (var i in list)
                        {
                            if ((int)Jackpot101Symbol.Doubloon == i)
                            {
                                _doubloonCount++;
                            }
                        }
                    }
                    return;
                }
            }
        }

        private void OnReelStopped(int reelIndex)
        {
            // Returns only when there is no win and either the user stopped the reels or the last
            // reel is stopping. Without a win, doubloons on earlier reels still animate during a
            // normal stop.
            if (!_isWin && 
                (_isByUserStopped || reelIndex == _slotParams.ReelCount - 1)) 
                return;
            // Reads the symbols from the Stop state's current response, not from the stored
            // _response.
            List<int> reelSymbols = GameStateMachine.Stop.CurrentResponse.ViewReels[reelIndex];
            for (int i = 0; i < reelSymbols.Count; i++)
            {
                if (reelSymbols[i] == (int) Jackpot101Symbol.Doubloon)
                {
                    // A doubloon whose entity cannot be fetched is neither animated nor recorded,
                    // so Run skips it.
                    var entity = _reelEngine.GetForceStopedEntity(reelIndex, i);

                    if (entity != null)
                    {
                        _entities[reelIndex, i] = entity;
                        _reelEngine.StartAnimation(entity, "repeated");
                    }
                }
            }
        }

        /// <summary>
        /// Runner step. AddRef holds the awaiter until Release, which comes only after the popup
        /// closes. Cancellation exceptions are swallowed.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            try
            {
                if (_isWin)
                {
                    awaiter.AddRef();
                    // Opens the popup state before the animations start. It is closed further down
                    // only when the spin leads to no scatter or bonus.
                    MachineEnvironment.EventAggregator.SendMessage<PopupIsOpened>();

                    for (int i = 0; i < _slotParams.ReelCount; i++)
                    {
                        var rotationInfo = i % 2 == 0 ? _firstRotationInfo : _secondRotationInfo;
                        var iconsInfoList = new List<IconsInfo>();
                        for (int j = 0; j < _slotParams.LineCount; j++)
                        {
                            var entity = _entities[i, j];
                            if (entity != null)
                            {
                                // Looks up the position component so each doubloon's screen
                                // position can be read, and the rotation icon is drawn at that
                                // spot.
                                var componentIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Position);
                                var position = entity.Get<Monosyne.Vector2D>(componentIndex);
                                iconsInfoList.Add(new IconsInfo { Icon = rotationInfo.Icon, Position = position });
                            }
                        }

                        if (iconsInfoList.Count > 0)
                        {
                            // Clearing and ending the previous run lets the shared animation
                            // restart with only this reel's doubloons.
                            rotationInfo.AnimScene.DrawableIcons.Clear();
                            rotationInfo.ActionActivator.End();
                            foreach (var iconInfo in iconsInfoList)
                            {
                                rotationInfo.AnimScene.DrawableIcons.Add(iconInfo);
                            }
                            rotationInfo.ActionActivator.Start();

                            // Only reels that had doubloons add a delay, so reels without any are
                            // passed over at once.
                            await GameTimer.Wait(_rotationDelay, null, _cancellationTokenSource.Token);
                        }
                    }

                    await GameTimer.Wait(_rotationDelay, null, _cancellationTokenSource.Token);
                    // Stops and forgets every recorded entity before the popup, which leaves
                    // _entities empty for the next spin.
                    StopEntitiesAnimation();
                    await ShowPopupAsync();
                    awaiter.Release();

                    if (_response != null)
                    {
                        // The reported win is the jackpot plus the spin's own win: a prize pool of
                        // 1300 and a WinAmount of 50 send 1350.
                        MachineEnvironment.EventAggregator.SendMessageAsync<Win>(new Win(_prizePool + _response.WinAmount));
                        if (!_response.IsScatter && !_response.IsBonus)
                        {
                            MachineEnvironment.EventAggregator.SendMessage<PopupIsClosed>();
                        }
                    }
                }
                else
                {
                    // Without a win, this still stops any doubloons that OnReelStopped animated on
                    // the earlier reels.
                    StopEntitiesAnimation();
                }
            }
            catch (TaskCanceledException)
            {
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// The popup gets the prize pool and doubloon count and is cancelled by the current stage's
        /// token, not by the component's own token.
        /// </summary>
        private Task ShowPopupAsync()
        {
            return _machineOpenPopupManager.OpenPopupAsync<Slot101JackpotController, Slot101JackpotPopupParameters, Unit>(
                new Slot101JackpotPopupParameters(_prizePool, _doubloonCount),
                _stageHolder.CurrentStage.StageCancellationToken);

        }

        private void StopEntitiesAnimation()
        {
            for (int i = 0; i < _slotParams.ReelCount; i++)
            {
                for (int j = 0; j < _slotParams.LineCount; j++)
                {
                    if (_entities[i, j] != null)
                    {
                        _reelEngine.StopAnimation(_entities[i, j], string.Empty);
                        _entities[i, j] = null;
                    }
                }
            }
        }

        public void Handle(Accelerate message)
        {
            // A new spin starts clean: no win and no user stop until the next response or
            // StopPressed.
            _isByUserStopped = false;
            _isWin = false;
        }

        public void Handle(StopPressed message)
        {
            _isByUserStopped = true;
        }

        /// <summary>
        /// Each instance owns an IconsNode added to the anim holder and an activator that drives
        /// the icon's default action on the game's frame pulse. Run fills DrawableIcons so the same
        /// icon is drawn at every doubloon position.
        /// </summary>
        private struct RotationInfo
        {
            public readonly ControlNode Icon;
            public readonly IconsNode AnimScene;
            public readonly Monosyne.Actions.ActionActivator ActionActivator;

            public RotationInfo(ControlNode icon, ContainerNode animHolder)
            {
                Icon = icon;
                AnimScene = new IconsNode(animHolder.Game);
                animHolder.AddChild(AnimScene);
                ActionActivator = new Monosyne.Actions.ActionActivator(animHolder.Game.FramePulse, icon.Actions[string.Empty]);
            }
        }
    }
}
