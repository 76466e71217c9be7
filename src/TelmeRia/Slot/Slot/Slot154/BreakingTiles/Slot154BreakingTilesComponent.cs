/*
 * Runs the breaking-tiles feature after each spin, taking the broken tile positions from the
 * current response. For each tile to process it builds a staggered animation: background, break,
 * then an object that flies to the next progress-bar level and fills it. All these animations play
 * in parallel. When every tile is broken, the bar plays its win and the response is marked as a
 * bonus. Event handlers lock, unlock, hide, show or reset the tiles and bar as feature blast, free
 * spins and bonuses change, sharing the _isFeatureOn and _isTilesBonus flags.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MinigameEngine.Infrastructure.Executor.CustomAction;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.Utils;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.BreakingTiles;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using FreeSpins = TelmeRia.Core.EventArgs.FreeSpins;

#endregion

namespace TelmeRia.Slot.Slot.Slot154.BreakingTiles
{
    internal class Slot154BreakingTilesComponent : ListenerSlotComponent, IRunnerComponent,
        IListener<Events.FeatureBlastEvents.StateChanged>,
        IListener<SlotEvents.OnBonus>,
        IListener<SlotEvents.BonusCanceled>,
        IListener<SlotEvents.BonusFinished>,
        IListener<FreeSpins.Start>,
        IListener<FreeSpins.Recovery>,
        IListener<FreeSpins.End>
    {
        #region Consts

        /// <summary>
        /// Ids looked up in the sounds scene: the break sound is handed to the tiles, the level
        /// sound to the progress bar, and the fly sound is played here.
        /// </summary>
        private const string BreakSound = "break_sound";
        private const string FlySound = "fly_sound";

        private const string LevelSound = "level_sound";

        /// <summary>
        /// Milliseconds passed to Task.Delay at the end of RunAsync, so the runner is held that
        /// long after the animations finish.
        /// </summary>
        private const int FeatureDelay = 500;

        #endregion

        #region Fields

        private readonly IBreakingTilesParameters _parameters;
        private readonly ITileItems _tiles;
        private readonly IProgressBarItem _progressBar;

        protected GameComponent _gameScene;
        private GameComponent _iconRendererObject;
        private IReelsConfig _reelConfig;
        protected ActionLauncher _actionLauncher;

        private CancellationTokenSource _cancellationTokenSource;
        private ISoundPlayerWrapper _breakSound;
        private ISoundPlayerWrapper _flySound;
        private ISoundPlayerWrapper _levelSound;

        /// <summary>
        /// _detector decides whether Run animates at all, while _featureDetector decides whether
        /// turning feature blast on unlocks the tiles; the latter treats the first and last free
        /// spin as not active.
        /// </summary>
        private readonly FreeSpinsActivityEngineDetector _detector = new FreeSpinsActivityEngineDetector();
        private readonly Slot154FreeSpinsActivityEngineDetector _featureDetector = new Slot154FreeSpinsActivityEngineDetector();

        /// <summary>
        /// _isTilesBonus is set on each OnBonus and chooses between reset and show when the bonus
        /// ends; _isFeatureOn holds the last feature-blast state.
        /// </summary>
        protected bool _isTilesBonus;
        protected bool _isFeatureOn;

        /// <summary>
        /// True only with a response that is neither a bonus nor an active free spin according to
        /// the Slot154 detector.
        /// </summary>
        private bool IsFeatureActive =>
            CurrentResponse != null &&
            !_featureDetector.IsActive(CurrentResponse.ViewReels, CurrentResponse, GameStateMachine.Stop.PreviousResponse) &&
            !CurrentResponse.IsBonus;

        /// <summary>
        /// False with no response yet, or while the base detector reports free spins active, so
        /// tiles never animate during free spins.
        /// </summary>
        protected bool CanRunFeature =>
            CurrentResponse != null &&
            !_detector.IsActive(CurrentResponse.ViewReels, CurrentResponse, GameStateMachine.Stop.PreviousResponse);

        #endregion

        #region Constructors

        public Slot154BreakingTilesComponent(IBreakingTilesParameters parameters, ITileItems tiles,
            IProgressBarItem progressBar)
        {
            _parameters = parameters;
            _tiles = tiles;
            _progressBar = progressBar;
        }

        #endregion

        #region Overrides

        public override void OnGameSceneLoaded(GameComponent scene)
        {
            base.OnGameSceneLoaded(scene);

            _gameScene = scene;
        }

        public override void Initialize()
        {
            base.Initialize();

            _cancellationTokenSource = MachineEnvironment.CancellationTokenSource;

            _iconRendererObject = (GameComponent)MachineEnvironment.IconRenderObject;

            _reelConfig = MachineEnvironment.ReelEngine.ReelConfig;

            // Reads _gameScene, so OnGameSceneLoaded must have run before Initialize; the launched
            // actions run on the frame pulse and stop with the machine's cancellation token.
            _actionLauncher = new ActionLauncher(_gameScene.Game.FramePulse, _cancellationTokenSource);

            // Must follow the assignments above, since it passes _reelConfig and _gameScene on.
            InitBreakingTilesFeature();
        }

        public override void Dispose()
        {
            _actionLauncher?.Dispose();

            base.Dispose();
        }

        #endregion

        #region Public

        /// <summary>
        /// AddRef holds the awaiter until the animation finishes, so the spin flow waits; Release
        /// also runs when the feature is skipped or no tile needs processing.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            awaiter.AddRef();

            if (CanRunFeature)
            {
                var positions = GameStateMachine.Stop.CurrentResponse?.BrokenTilesPosition;
                // GetProcessTiles maps the positions to tiles to animate; when it yields none,
                // RunAsync is skipped.
                var processTiles = _tiles.GetProcessTiles(positions).ToList();
                if (processTiles.Count != 0)
                {
                    await RunAsync(positions, processTiles);
                }
            }

            awaiter.Release();
        }

        public void Handle(Events.FeatureBlastEvents.StateChanged message)
        {
            _isFeatureOn = message.Active;

            // Turning on unlocks only when IsFeatureActive holds; turning off always locks.
            if (_isFeatureOn)
            {
                if (IsFeatureActive)
                {
                    UnlockFeature();
                }
            }
            else
            {
                LockFeature();
            }
        }

        public void Handle(FreeSpins.Start message)
        {
            HideFeature();
        }

        public void Handle(FreeSpins.Recovery message)
        {
            HideFeature();
        }

        public void Handle(FreeSpins.End message)
        {
            ShowFeature();
        }

        public virtual void Handle(SlotEvents.OnBonus message)
        {
            // A positive progressive bonus id marks this as the tiles bonus, so when it ends
            // ProcessFeature resets tiles and bar instead of showing them.
            _isTilesBonus = message.StartParams.ProgressiveBonus.BonusId > 0;

            HideFeature();
        }

        public virtual void Handle(SlotEvents.BonusCanceled message)
        {
            ProcessFeature();
        }

        public virtual void Handle(SlotEvents.BonusFinished message)
        {
            ProcessFeature();
        }

        #endregion

        #region Private

        /// <summary>
        /// Resolves the sounds and initializes tiles and bar, then restores state from the last
        /// spin of the loaded response; for example, 3 stored positions restore those tiles and
        /// pass 3 to the bar's Restore.
        /// </summary>
        protected virtual void InitBreakingTilesFeature()
        {
            var soundsScene = MachineEnvironment.SoundsScene;
            _breakSound = SoundPlayerWrapperBuilder.ToSoundWrapper(soundsScene.FindById(BreakSound));
            _flySound = SoundPlayerWrapperBuilder.ToSoundWrapper(soundsScene.FindById(FlySound));
            _levelSound = SoundPlayerWrapperBuilder.ToSoundWrapper(soundsScene.FindById(LevelSound));

            _tiles.Initialize(MachineEnvironment.SlotScene, _reelConfig, _breakSound);
            _progressBar.Initialize(_gameScene, _levelSound);

            var brokenTiles = MachineEnvironment.ResponseWrapper.GameResponse.lastSpinResult.brokenTilesPosition;
            if (brokenTiles == null || brokenTiles.Count == 0)
            {
                return;
            }

            _tiles.Restore(brokenTiles);
            _progressBar.Restore(brokenTiles.Count);
        }

        private async Task RunAsync(IList<int> positions, IList<ITileItem> processTiles)
        {
            // The footer stays busy for the whole animation, and any level sound still playing is
            // stopped first.
            MachineEnvironment.Footer.ToBusySpin();
            _levelSound.Stop();

            var actions = GetAction(processTiles);
            await _actionLauncher.StartActionAsync(new ParallelInterval(actions));

            // Equality with the tile count means every tile is broken. The bar win then plays and
            // IsBonus is set, which also makes IsFeatureActive false for this response; in that
            // case the footer is left busy.
            if (positions.Count == _tiles.Count)
            {
                await _progressBar.WinAsync();
                GameStateMachine.Stop.CurrentResponse.IsBonus = true;
            }
            else
            {
                MachineEnvironment.Footer.ToIdleSpin();
            }

            await Task.Delay(FeatureDelay);
        }

        /// <summary>
        /// Builds one sequence per tile, in descending Priority, made of a wait of Delay × offset
        /// followed by background, break and fly. With Delay 5 the third tile (offset 2) waits 10.
        /// The tile with offset k flies to bar level BrokenTilesCount + k: with a count of 4, two
        /// tiles go to levels 4 and 5.
        /// </summary>
        protected virtual List<AbstractIntervalAction> GetAction(IList<ITileItem> processTiles)
        {
            var bonusLevel = _tiles.BrokenTilesCount;
            var offset = 0;
            var actions = new List<AbstractIntervalAction>();

            foreach (var item in processTiles.OrderByDescending(item => item.Priority))
            {
                var background = item.GetBackgroundAction();
                var breakAction = item.GetBreakAction(offset);
                var flyAction = GetFlyAction(item, bonusLevel, offset);
                var endAction = new EmptyIntervalAction(_parameters.Delay * offset);
                var action = new SequenceInterval(endAction, background, breakAction, flyAction);
                offset++;
                actions.Add(action);
            }

            return actions;
        }

        private AbstractIntervalAction GetFlyAction(ITileItem tile, int progressStartIndex, int offset)
        {
            var index = progressStartIndex + offset;
            var level = _progressBar.GetLevel(index);
            // With no bar level at this index the tile still breaks, but nothing flies.
            if (level == null)
            {
                return new EmptyIntervalAction(0);
            }

            var flyObject = GetFlyingObject(index, tile);
            // Linear interpolation with c as the elapsed fraction; with FlyDuration 1000 the
            // object is halfway at 500 ms.
            var moveAction = new MoveToObject(flyObject, level.TargetHolder)
            {
                DurationInMilliseconds = _parameters.FlyDuration
            }.WithInterpolateFunction((a, b, c) => a + (b - a)*c);

            moveAction.Beginning += () =>
            {
                flyObject.Visible = true;
                flyObject.PostStateMachineEvent("show");
                // Only the tile with offset 0 switches the break sound to the fly sound and later
                // stops it, so parallel tiles share one sound.
                if (offset == 0)
                {
                    _breakSound.Stop();
                    _flySound.Play();
                }
            };
            moveAction.Done += () =>
            {
                flyObject.Visible = false;
                flyObject.PostStateMachineEvent("hide");
                if (offset == 0)
                {
                    _flySound.Stop();
                }
            };

            // The level fill starts only after the flying object arrives.
            return new SequenceInterval(moveAction, level.GetFillAction(offset));
        }

        private GameComponent GetFlyingObject(int index, ITileItem tile)
        {
            // Reuses the scene object fly_{index}, where index is the target bar level.
            var result = _gameScene.FindById($"fly_{index}");

            if (Shared.Utils.IsIPad)
            {
                var plane = _gameScene.GetTransformModel().Scale;
                result.GetTransformModel().Scale = new Vector2D(plane.X, plane.Y);
            }

            // The tile middle point is relative to the icon renderer; adding the renderer's world
            // position gives a world point. Inverting that point through the parent's transform
            // gives the local position.
            var middlePoint = _iconRendererObject.GetTransformModel().WorldTransform.Position + tile.MiddlePoint;
            result.GetTransformModel().Position = result.GetParent().GetTransformModel().InvertTransformVector(middlePoint);
            // Hidden until the move action's Beginning handler shows it.
            result.Visible = false;

            return result;
        }

        /// <summary>
        /// Lock and Unlock follow feature blast turning off or on, while Hide and Show follow free
        /// spins and bonuses.
        /// </summary>
        private void LockFeature()
        {
            _tiles.Hide();
            _progressBar.Lock();
        }

        protected void UnlockFeature()
        {
            _tiles.Show();
            _progressBar.Unlock();
        }

        private void HideFeature()
        {
            _tiles.Hide();
            // The bar's Hide receives the feature-blast state.
            _progressBar.Hide(_isFeatureOn);
        }

        private void ShowFeature()
        {
            // Tiles come back only while feature blast is on; the bar is always shown.
            if (_isFeatureOn)
            {
                _tiles.Show();
            }

            _progressBar.Show();
        }

        private void ProcessFeature()
        {
            if (_isTilesBonus)
            {
                ResetFeature();
            }
            else
            {
                ShowFeature();
            }
        }

        protected virtual void ResetFeature()
        {
            _tiles.Reset();
            _progressBar.Reset();
        }

        #endregion
    }
}
