/*
 * Loads the start-slot popup scene and its sound object and plays their enter animations on
 * Initialize. When the game resumes inside free spins, they are freed at once instead. They are
 * disposed by a one-shot timer set to the longer of the two animation durations plus one second,
 * or on Unload. A popup play sends PopupIsOpened and turns off the cheat area until its animation
 * is done. Any piece that is missing is carried as null and skipped.
 */
namespace TelmeRia.Slot.SlotCommon
{
	using System;
	using Monosyne;
	using Monosyne.Components;
	using Monosyne.Fsm;
	using Monosyne.Ext;
	using XLog;
	using ReelsEngine.V2ToV3Migration;
	using TelmeRia.Shared;
	using TelmeRia.Shared.Slot.Events;
	using TelmeRia.Slot.EnvironmentComponents;
	using TelmeRia.Slot.MoveToMonosyneOrHelpers;
	using TelmeRia.Slot.Main;

	[Obsolete("Old start slot animation component. Do not use it.")]
	internal class StartSlotAnimationComponent : EnvironmentComponent
	{
		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(StartSlotAnimationComponent));

		protected GameComponent _sceneObject;
		protected GameComponent _soundObject;

		protected LoadContext _loadContext;
		protected AbstractState _animState;
		protected AbstractState _soundState;
		protected readonly string _animStateName;
		protected bool _isPopup;

		private TickableObject _tickable;
		private bool _isRestoreBonus;

		protected GameTimer FreeResoursesTimer;
		protected float MaxAnimTime;
		/// <summary>
		/// Milliseconds added to the longest animation before resources are freed.
		/// </summary>
		private const int ADDITIONAL_FREE_TIME = 1000;

		public StartSlotAnimationComponent(string animStateName = "anim", bool isPopup = true)
		{
			_animStateName = animStateName;
			_isPopup = isPopup;
		}

		public override void OnSlotStarted()
		{
			base.OnSlotStarted();
			StartFreeResourceTimer();
		}

		public override void Unload(LoadContext context)
		{
			Log.Info("Call of void Unload(LoadContext context)");
			FreeResources();
		}

		public override void Load(LoadContext context)
		{
			if (context == null)
			{
				return;
			}

			_loadContext = context;
			_tickable = context.Tickable;

			// Either object may fail to load; null values are kept and Initialize skips them.
			_sceneObject = Utils.Load(context.ResourceFactory, "slot/popups/start-slot/scene.object");
			if (_sceneObject != null)
			{
				Utils.AddIpadScale(_sceneObject.GetTransformModel());
			}
			// Null when the scene is missing or has no state with this id.
			_animState = _sceneObject?.GetStateMachine().FindStateById<AbstractState>(_animStateName);

			_soundObject = Utils.Load(context.ResourceFactory, "slot/popups/start-slot/sound.object");
			_soundState = _soundObject?.GetStateMachine().FindStateById<AbstractState>("sound");
		}

		public override void Initialize()
		{
			// Load received a null context, so there is nothing to play.
			if (_loadContext == null)
			{
				return;
			}

			// With an unfinished bonus, AddPlayObject skips popup objects, but the sound still
			// plays.
			_isRestoreBonus = !_loadContext.ResponseWrapper.GameResponse.bonusGameCompleted;
			if (_loadContext.ResponseWrapper.GameResponse.lastSpinResult.freeSpins > 0)
			{
				// Инит в фришпинах - попапа и звука быть не должно.
				Log.Info("Will call FreeResources() from void Initialize()");
				// FreeResources runs on the game thread while this thread blocks. If the token is
				// cancelled first, Wait throws OperationCanceledException.
				var cts = _loadContext.CancellationTokenSource.Token;
				MachineEnvironment.Dispatcher.ToGameThreadAsync(() =>
				{
					FreeResources();
				}).Wait(cts);

				return;
			}

			if (_sceneObject != null && _animState != null)
			{
				AddPlayObject(_sceneObject, _animState, _isPopup);
			}

			if (_soundObject != null && _soundState != null)
			{
				AddPlayObject(_soundObject, _soundState, false);
			}
		}

		protected virtual void StartFreeResourceTimer()
		{
			// Example: an animation of 2500 ms and a sound of 1800 ms give a timer of 3500 ms;
			// with both states missing it is 1000 ms.
			MaxAnimTime = Math.Max(
				_animState?.EnterAction.DurationInMilliseconds ?? 0f,
				_soundState?.EnterAction.DurationInMilliseconds ?? 0f);

			FreeResoursesTimer = new GameTimer(MaxAnimTime+ADDITIONAL_FREE_TIME, GameTimer.TimerMode.Once);
			FreeResoursesTimer.Elapsed += FreeResources;
		}

		private void AddPlayObject(GameComponent sceneObject, AbstractState state, bool isPopup)
		{
			// Returns before subscribing, so a skipped popup sends no open or close events.
			if (_isRestoreBonus && isPopup)
			{
				return;
			}

			// When the enter animation finishes, the popup state is undone, or the object is
			// removed from the tickable.
			state.EnterAction.Done += () =>
			{
				OnObjectPlayOff(sceneObject, state, isPopup);
			};

			if (isPopup)
			{
				MachineEnvironment.EventAggregator.SendMessageAsync<SlotEvents.PopupIsOpened>();
				MachineEnvironment.CheatArea.Active = false;
			}
			else
			{
				// Non-popup objects are attached to the tickable only while they play.
				_tickable.AddChild(sceneObject);
			}

			_loadContext.Scene.AddChild(sceneObject);
		}

		private void OnObjectPlayOff(GameComponent sceneObject, AbstractState state, bool isPopup)
		{
			if (isPopup)
			{
				MachineEnvironment.EventAggregator.SendMessageAsync<SlotEvents.PopupIsClosed>();
				MachineEnvironment.CheatArea.Active = true;
			}
			else
			{
				_tickable.RemoveChild(sceneObject);
			}
		}

		protected virtual void FreeResources()
		{
			// May run several times: from the timer, Unload or Initialize. After the first call
			// the fields are null so nothing is disposed again, though PopupIsClosed is still sent
			// when _isPopup is set.
			if (FreeResoursesTimer != null)
			{
				FreeResoursesTimer.Elapsed -= FreeResources;
				FreeResoursesTimer = null;
			}

			if (_isPopup)
			{
				MachineEnvironment.EventAggregator.SendMessageAsync<SlotEvents.PopupIsClosed>();
			}

			// Objects are disposed only while the load context and its scene are still set.
			if(_loadContext != null && _loadContext.Scene != null)
			{
				_sceneObject?.RemoveFromParentAndDispose();
				_soundObject?.RemoveFromParentAndDispose();
			}

			if(MachineEnvironment != null && MachineEnvironment.CheatArea != null)
				MachineEnvironment.CheatArea.Active = true;

			_loadContext = null;
			_animState = null;
			_soundState = null;
			_sceneObject = null;
			_soundObject = null;
		}
	}
}
