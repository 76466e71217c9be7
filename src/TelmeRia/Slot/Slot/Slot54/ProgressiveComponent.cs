/*
 * Drives the progress meter of a slot machine's progressive feature and starts its bonus game when
 * the meter fills. After each spin, Run reads the progressive state from the spin result and
 * creates one flying object per special icon on the visible reels. Those objects fly in parallel
 * to the end-of-progress marker. When they arrive, a sequence advances the bar one step per
 * object. A step that reaches the progressive size pauses that sequence and starts the attached
 * ProgressiveGameComponent, and OnGameEnded resets the meter and resumes the sequence. Load,
 * Initialize and OnSlotStarted must run in that order, and the scene objects are looked up in
 * Initialize.
 */
using ContentSystem.Scenes;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using Newtonsoft.Json;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.MachineInitiator.EditorValueHolders;
using System;
using System.Collections.Generic;
using System.Linq;
using XLog;

namespace TelmeRia.Slot.Slot.Slot54
{
	public abstract class ProgressiveComponent : EnvironmentComponent,
		IListener<Start>,
		IListener<End>, IRunnerComponent
	{
		protected string _flyObjSceneName;
		protected Game _game;
		protected ReelsEngine.IReelsConfig _reelConfig;
		protected ProgressiveReelsGame _reelsGame;
		protected List<GameComponent> _flyingObjects = new List<GameComponent>();
		protected IProgressiveNameConvention _nameConvention;

		protected SceneVersion _sceneVersion;

		protected ContainerNode _gameScene;
		protected GameComponent _iconRendererObject;

		protected GameComponent _progressHolder;
		protected GameComponent _progressSizeTxt;
		protected GameComponent _currentProgressTxt;
		protected GameComponent _prizeCoinsTxt;
		protected GameComponent _promotionObj;
		protected GameComponent _progressBar;
		protected GameComponent _targetPos;
		protected GameComponent _spinFeedback;

		/// <summary>
		/// The values start at -1 until the first response is parsed. ParseProgressState moves the
		/// old _currentProgress into _prevProgress so that the bar animation can step from the
		/// previous value.
		/// </summary>
		protected int _currentProgress = -1;
		protected int _prevProgress = -1;
		protected int _progressSize = -1;
		protected double _winCoins;
		protected bool _isEnabled = true;

		private readonly int _minigameId = 2;
		private readonly int _increaseProgressTime = 400;
		protected readonly int _specialIconId;
		protected readonly int _prizesQuantity;

		protected ActionActivator _flyingObjActivator;
		protected ActionActivator _progressMovementActivator;
		protected ProgressiveGameComponent _progressiveGameComponent;
		protected virtual int FlyingTime
		{
			get { return 1600; }
		}
		protected virtual int DeltaForPrepareBonus
		{
			get { return 2; }
		}

		protected ResponseWrapper _responseWrapper;

		protected IResourceFactory _resourceFactory;
		protected bool _isInitialized;


		/// <summary>
		/// True when this spin filled the meter, or when it wrapped past the end. For example, with
		/// size 10 the progress might go from 9 to 2, so the previous value is larger than the
		/// current one.
		/// </summary>
		protected bool IsProgressiveGameOnSpin
		{
			get
			{
				return _currentProgress == _progressSize || _prevProgress > _currentProgress;
			}
		}

		protected ProgressiveComponent(IProgressiveNameConvention nameConvention, string flyingObjSceneName, int specialIconId, int prizesQuantity)
		{
			_prizesQuantity = prizesQuantity;
			_specialIconId = specialIconId;
			_nameConvention = nameConvention;
			_flyObjSceneName = flyingObjSceneName;
		}
		
		public override void ProcessEnvironment()
		{
			_reelConfig = MachineEnvironment.ReelEngine.ReelConfig;
			_iconRendererObject = MachineEnvironment.IconRenderObject.GameComponent;
		}


		public override void Load(LoadContext context)
		{
			base.Load(context);
			// The cast gives null if the reels game is not a ProgressiveReelsGame. Initialize then
			// dereferences _reelsGame to hook the spin states.
			_reelsGame = context.ReelsGame as ProgressiveReelsGame;
			_responseWrapper = context.ResponseWrapper;
			_game = context.Game;
			_gameScene = context.GameScene;
			_resourceFactory = context.ResourceFactory;
			MachineEnvironment.EventAggregator.AddListener(this);
		}

		public override void Initialize()
		{
			base.Initialize();

			_sceneVersion = MachineEnvironment.SlotParams.SceneVersion;

			_progressHolder = _gameScene.FindById<GameComponent>(_nameConvention.ProgressHolder);
			_targetPos = _gameScene.FindById<GameComponent>(_nameConvention.EndProgress);
			_progressSizeTxt = _gameScene.FindById<GameComponent>(_nameConvention.ProgressSize);
			_currentProgressTxt = _gameScene.FindById<GameComponent>(_nameConvention.CurrentProgress);
			_prizeCoinsTxt = _gameScene.FindById<GameComponent>(_nameConvention.PrizeCoins);
			_promotionObj = _gameScene.FindById<GameComponent>(_nameConvention.PromotionObject);
			_spinFeedback = _gameScene.FindById<GameComponent>(_nameConvention.SpinFeedBack);
			_progressBar = _gameScene.FindById<GameComponent>(_nameConvention.ProgressBar);

			// A new spin request ends the flying animation. When the reels finish stopping,
			// StoppingSpin decides whether autospins must wait for the bonus game.
			_reelsGame.GameLogic.MakeRequest.Entering += OnSpin;
			_reelsGame.GameLogic.Stopping.Exited += StoppingSpin;
		}

		public override void OnSlotStarted()
		{
			// Restores the meter from the start-game response before _isInitialized is set, so the
			// bar and counter are drawn directly rather than animated. If the start response is a
			// scatter result for minigame 2, the bonus game is resumed at once.
			ParseProgressState(MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse);
			_isInitialized = true;
			if (_progressiveGameComponent != null && SpinResult.scatter && SpinResult.minigameId == _minigameId)
			{
				_progressiveGameComponent.Start(_winCoins);
			}
		}

		protected void StoppingSpin()
		{
			if (IsProgressiveGameOnSpin)
			{
				MachineEnvironment.EventAggregator.SendMessageAsync(new SlotEvents.InternalAnimation() { Started = true });
				// Autospins stay paused until OnGameEnded releases them.
				_reelsGame.SetPauseAutospins(true);
			}
		}

		public override void Unload(LoadContext context)
		{
			// Nothing was subscribed or created if the slot never started, so the teardown is
			// skipped.
			if (!_isInitialized)
			{ return; }

			MachineEnvironment.EventAggregator.RemoveListener(this);

			if (_progressiveGameComponent != null)
			{
				_progressiveGameComponent.OnGameEnded -= OnGameEnded;
			}

			if (_reelsGame != null && _reelsGame.GameLogic != null)
			{
				_reelsGame.GameLogic.MakeRequest.Entering -= OnSpin;
				_reelsGame.GameLogic.Stopping.Exited -= StoppingSpin;
			}

			_flyingObjects.ForEach(component => component.RemoveFromParentAndDispose());
			_flyingObjects.Clear();
			_flyingObjActivator?.Stop();
			_progressMovementActivator?.Stop();

			base.Unload(context);
		}

		protected virtual void ParseProgressState(Core.ReelNetAPI.SpinResponse spinResponse)
		{
			if (spinResponse?.ProgressiveStates == null)
			{ return; }

			// Only the first progressive state is read.
			ProgressiveState progressiveState = spinResponse.GetProgressiveStates()[0];

			// The holder's "on"/"off" state event is posted only when the active flag changes, not
			// on every response.
			if (_isEnabled != progressiveState.isActive)
			{
				_isEnabled = progressiveState.isActive;
				_progressHolder?.PostStateMachineEventAsync(_isEnabled ? "on" : "off");
			}

			_prevProgress = _currentProgress;
			_currentProgress = progressiveState.currentProgress;
			_progressSize = progressiveState.progressiveSize;
			_winCoins = spinResponse.MiniGamePoolSize;

			if (_progressSizeTxt != null)
			{
				_progressSizeTxt.GetFormattedTextLine().Text = progressiveState.progressiveSize.ToString();
			}
			if (_prizeCoinsTxt != null)
			{
				_prizeCoinsTxt.GetFormattedTextLine().Text = FormatNumberString(progressiveState.coinsPrizePool);
			}
			// After startup, the bar and counter are left for Run's animation and
			// OnFlyingObjectsDelivered to update. Here only the first parse sets them directly.
			if (!_isInitialized)
			{
				UpdateProgress((float)progressiveState.currentProgress / (float)progressiveState.progressiveSize);
				if (_currentProgressTxt != null)
				{
					_currentProgressTxt.GetFormattedTextLine().Text = _currentProgress.ToString();
				}
			}

			// With DeltaForPrepareBonus 2 and size 10, a progress of 8 or more prepares the bonus
			// game. IsPrepared prevents it from being prepared again.
			if (_currentProgress + DeltaForPrepareBonus >= _progressSize)
			{
				if (_progressiveGameComponent != null && !_progressiveGameComponent.IsPrepared)
				{
					_progressiveGameComponent.PrepareToShow();
				}
			}

		}

		/// <summary>
		/// Uses B, M and K suffixes, rounded to two decimals, and the thresholds are strict:
		/// exactly 1000 stays "1000". If the result is longer than six characters, the character at
		/// index 5 is removed. With a dot decimal separator, 123456789 becomes "123.46M" and then
		/// "123.4M".
		/// </summary>
		protected string FormatNumberString(double number)
		{
			string formattedString;
			if (number > 1000000000)
			{
				formattedString = $"{Math.Round(number / 1000000000, 2)}B";
			}
			else if (number > 1000000)
			{
				formattedString = $"{Math.Round(number / 1000000,2)}M";
			}
			else if(number > 1000)
			{
				formattedString = $"{Math.Round(number / 1000,2)}K";
			}
			else
			{
				formattedString = number.ToString();
			}

			if (formattedString.Length > 6)
			{	
				formattedString = formattedString.Remove(5, 1);
			}
			return formattedString;
		}

		protected virtual void OnSpin()
		{
			_spinFeedback?.PostStateMachineEventAsync(_nameConvention.SpinFeedBackState);
			_flyingObjActivator?.Action.End();
		}

		/// <summary>
		/// Builds the flight animation only when special icons are on screen. With none, the bar is
		/// not animated for this spin.
		/// </summary>
		public virtual void Run(Awaiter<bool> awaiter = null)
		{
			ParseProgressState(SpinResult.ToSpinResponse());

			FindSpecialIcons(SpinResult.viewReels);

			if (_flyingObjects.Count > 0)
			{
				List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
				for (int i = 0; i < _flyingObjects.Count; i++)
				{
					GameComponent flyingObj = _flyingObjects[i];
					flyingObj.Visible = true;
					flyingObj.PostStateMachineEventAsync(_nameConvention.FlyingObjState);

					// Moves linearly to _targetPos over FlyingTime milliseconds.
					InterpolateIntervalAction<Vector2D> moveAction = Shared.Utils.CreateMoveToObject(flyingObj, _targetPos, _sceneVersion);
					moveAction.DurationInMilliseconds = FlyingTime;
					AbstractIntervalAction action = moveAction
					.WithInterpolateFunction((a, b, c) => a + (b - a) * c);

					// Each object removes and disposes itself on arrival, which empties
					// _flyingObjects as the flights finish.
					action.Done += () =>
					{
						flyingObj.Visible = false;
						_flyingObjects.Remove(flyingObj);
						flyingObj.RemoveFromParentAndDispose();
					};

					actions.Add(action);
				}

				// One progress step is created per flying object. The step sequence is created now
				// but only started from OnFlyingObjectsDelivered, once every flight is done.
				_progressMovementActivator = new ActionActivator(_game.FramePulse, CreateProgressMovementAction(actions.Count));
				_flyingObjActivator = new ActionActivator(_game.FramePulse, new ParallelInterval(actions));
				_flyingObjActivator.Start();
				_flyingObjActivator.Action.Done += OnFlyingObjectsDelivered;
			}
		}

		/// <summary>
		/// Unhooks itself and drops the flight activator, then shows the new counter value and
		/// starts the bar steps.
		/// </summary>
		protected virtual void OnFlyingObjectsDelivered()
		{
			_flyingObjActivator.Action.Done -= OnFlyingObjectsDelivered;
			_flyingObjActivator = null;

			if (_currentProgressTxt != null)
			{
				_currentProgressTxt.GetFormattedTextLine().Text = _currentProgress.ToString();
			}

			_progressMovementActivator.Start();
		}

		/// <summary>
		/// Steps forward from _prevProgress one unit per count. Past _progressSize the value wraps
		/// to 1 with a zero-length step. For example, prev 8, size 10 and count 3 give 8→9, then
		/// 9→10 (which triggers OnReachProgressEnd), then an instant 10→1.
		/// </summary>
		protected AbstractIntervalAction CreateProgressMovementAction(int count)
		{
			List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
			int progress = _prevProgress;
			for (int i = 0; i < count; i++)
			{
				float prevProgress = (float)progress / (float)_progressSize;

				int progress2 = progress + 1 > _progressSize ? 1 : progress + 1;
				float currentProgress = (float)progress2 / (float)_progressSize;

				// A zero duration is used only for the wrap step, where the next value is below
				// the current one. Every other step takes _increaseProgressTime milliseconds.
				InterpolateIntervalAction<float> moveAction = new InterpolateIntervalAction<float>()
				.WithParameters(progress2 < progress ? 0 : _increaseProgressTime, prevProgress, currentProgress, MathHelper.LinearInterpolation)
				.WithTimeFunction((t) => Monosyne.Utils.Tweeners.Quad.EaseIn(1, 0, t));

				moveAction.ValueChange += UpdateProgress;

				if (_promotionObj != null)
				{
					// The reset event is posted before the promotion event, so the promotion state
					// replays on every step.
					moveAction.Beginning += () =>
					{
						_promotionObj.PostStateMachineEventAsync(_nameConvention.PromotionStateReset);
						_promotionObj.PostStateMachineEventAsync(_nameConvention.PromotionState);
					};
				}

				if (progress2 == _progressSize)
				{
					moveAction.Done += OnReachProgressEnd;
				}

				actions.Add(moveAction);

				progress = progress2;
			}
			return new SequenceInterval(actions);
		}

		/// <summary>
		/// Places the flying object at the centre of reel cell (column j, row i), scaled by the
		/// slot scene's scale and offset from the icon renderer's world position. The result is
		/// converted into game-scene local space. For example, with a symbol size of (100,80), i=1
		/// and j=2 give (250,120) before scaling.
		/// </summary>
		protected virtual void SpecialIconFound(int i, int j)
		{
			GameComponent flyingObj = Shared.Utils.Load(_resourceFactory, _flyObjSceneName);
			if (flyingObj != null)
			{
				_gameScene.AddChild(flyingObj);

				Vector2D position = Vector2D.Add(Vector2D.Multiply(_reelConfig.SymbolSize, new Vector2D(j, i)), Vector2D.Divide(_reelConfig.SymbolSize, 2f));
				position = Vector2D.Multiply(position, MachineEnvironment.SlotScene.GetTransformModel().Scale);

				// The object stays hidden until Run starts its flight.
				flyingObj.Visible = false;
				flyingObj.GetTransformModel().Position = _gameScene.GetTransformModel().InvertTransformVector(_iconRendererObject.GetTransformModel().WorldTransform.Position + position);
				_flyingObjects.Add(flyingObj);
			}
		}

		protected virtual void FindSpecialIcons(List<List<int>> viewReels)
		{
			if (viewReels == null)
			{ return; }

			// Drops the objects from the previous spin before collecting new ones.
			_flyingObjects.Clear();

			for (int i = 0; i < viewReels.Count; i++)
			{
				for (int j = 0; j < viewReels[i].Count; j++)
				{
					if (viewReels[i][j] == _specialIconId)
					{
						SpecialIconFound(i, j);
					}
				}
			}
		}

		/// <summary>
		/// Scales only the bar's X axis to the 0..1 fraction. It then moves the promotion object
		/// onto _targetPos.
		/// </summary>
		protected virtual void UpdateProgress(float progress)
		{
			if (_progressBar != null)
			{
				_progressBar.GetTransformModel().Scale = new Vector2D(progress, _progressBar.GetTransformModel().Scale.Y);
				var parent = _promotionObj?.GetParent();

				if(parent != null  && _targetPos != null)
				{
					// The parent and the target are updated first so that their world transforms
					// are current before the target position is converted into the parent's local
					// space.
					parent.Update(GameTime.Zero);
					_targetPos.Update(GameTime.Zero);
					_promotionObj.GetTransformModel().Position = parent.CalculateWorldToLocal(_targetPos.GetTransformModel().WorldTransform.Position);
				}
			}
		}

		/// <summary>
		/// Holds the remaining bar steps (such as a wrap to 1) until the bonus game ends, where
		/// OnGameEnded unpauses them.
		/// </summary>
		protected virtual void OnReachProgressEnd()
		{
			if (_progressMovementActivator != null)
			{
				_progressMovementActivator.Pause = true;
			}
			_progressiveGameComponent?.Start(_winCoins);
		}

		protected void ResetProgressive()
		{
			// A full meter is shown as 0 after the bonus. Any other value is kept.
			if (_currentProgress == _progressSize)
			{
				_currentProgress = 0;
			}

			if (_currentProgressTxt != null)
			{
				_currentProgressTxt.GetFormattedTextLine().Text = _currentProgress.ToString();
			}

			UpdateProgress((float)_currentProgress / (float)_progressSize);

			if (_prizeCoinsTxt != null)
			{
				_prizeCoinsTxt.GetFormattedTextLine().Text = "0";
			}
		}

		protected virtual void OnGameEnded()
		{
			ResetProgressive();
			if (_progressMovementActivator != null)
			{
				_progressMovementActivator.Pause = false;
			}
			// Releases the autospin pause set in StoppingSpin.
			_reelsGame.SetPauseAutospins(false);
		}

		public virtual void Handle(Start message)
		{
			// Hides the progress holder while a Start message is active, and End shows it again.
			_progressHolder?.PostStateMachineEventAsync("off");
		}
		public virtual void Handle(End message)
		{
			_progressHolder?.PostStateMachineEventAsync("on");
		}


		public override void Dispose()
		{
			_progressiveGameComponent?.Dispose();

			_progressHolder = null;
			_targetPos = null;
			_progressSizeTxt = null;
			_currentProgressTxt = null;
			_prizeCoinsTxt = null;
			_promotionObj = null;
			_spinFeedback = null;
			_progressBar = null;
			_flyingObjActivator = null;
			_progressMovementActivator = null;

			base.Dispose();
		}
	}
}
