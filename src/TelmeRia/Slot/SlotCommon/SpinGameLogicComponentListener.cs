/*
 * Turns footer button presses and the reels game's auto spin ticks into spins. Outside free spins,
 * start of free spins and re-spins, each spin first checks the balance and then takes the total
 * bet from the session's coins. A max-lines press goes through OnSpin(true): the first press after
 * a bet change only raises lines and feature to their maximum, and if the footer can spin it stops
 * there, so the next press spins. The _isBetChanged flag is the shared state behind this. Bet
 * changes not made by the max-bet button set it, as do upgrade presses and level ups that change
 * the maximum feature value. Initialize must run before any handler, because the handlers use the
 * managers it fetches.
 */
namespace TelmeRia.Slot.SlotCommon
{
	using System;
	using TelmeRia.Core.BaseGame;
	using TelmeRia.Core.BaseGame.GameStateMachine;
	using TelmeRia.Core.ReelNetAPI;
	using TelmeRia.Shared.Managers;
	using TelmeRia.Shared.Slot.Events;
	using TelmeRia.Slot.Events;
	using TelmeRia.Slot.Events.SpinEvents;
	using TelmeRia.Slot.Footer;
	using TelmeRia.Slot.Main;
	using Slots.Common;
	using Slots.Common.Events;
	using BetEvents = TelmeRia.Slot.Events.BetEvents;
	using AutoSpinEvents = TelmeRia.Slot.Events.AutoSpinEvents;

	internal class SpinGameLogicComponentListener : GameLogicComponentListener
		, IListener<Events.FooterEvents.SpinPressed>
		, IListener<Events.FooterEvents.StopPressed>
		, IListener<Events.FooterEvents.MaxLinesPressed>
		, IListener<BetEvents.BetChanged>
		, IListener<Events.FooterEvents.UpgradeButtonPressed>
		, IListener<LevelUpEvent>
	{
		protected GameFeatureManager _gameFeatureManager;

		private FooterComponent _footerComponent;
		protected IGameStateMachine<SpinResponse> _gameStateMachine;
		protected IGameSession _gameSession;
		private ResponseWrapper _responseWrapper;
		protected BaseActionPlanBuilder _actionPlanBuilder;
		/// <summary>
		/// True only while Handle(MaxLinesPressed) runs; Handle(BetChanged) reads it.
		/// </summary>
		private bool _isMaxBetPressed;
		/// <summary>
		/// Maximum feature value last seen, compared in Handle(LevelUpEvent) to detect a real
		/// change.
		/// </summary>
		private long _lastMaxFeatureValue;

		/// <summary>
		/// True when the coins cover the maximum feature value, e.g. 5000 coins against a maximum
		/// of 4000.
		/// </summary>
		private bool IsEnoughForMaxBet => _gameSession.CurrentCoins >= _gameFeatureManager.MaxFeatureValue;
		/// <summary>
		/// Subclasses may return false, so that a max-lines press in the idle branch spins without
		/// first raising the bet.
		/// </summary>
		protected virtual bool GetIsMaxBetPressed => true;
		/// <summary>
		/// Starts true, so the first max-lines press raises the bet instead of spinning.
		/// </summary>
		private bool _isBetChanged = true;

		public SpinGameLogicComponentListener(FooterComponent footerComponent)
		{
			_footerComponent = footerComponent;
		}

		public override void Initialize()
		{
			base.Initialize();

			_gameFeatureManager = MachineEnvironment.BetManager;
			_gameStateMachine = _reelsGame.GameEnvironment.GetGameStateMachine<IGameStateMachine<SpinResponse>>();
			_actionPlanBuilder = _reelsGame.GameEnvironment.GetActionPlanBuilder<BaseActionPlanBuilder>();
			_gameSession = MachineEnvironment.GameSession;

			// Baseline for the level-up comparison; without it the first level up would always
			// count as a change.
			_lastMaxFeatureValue = _gameFeatureManager.MaxFeatureValue;
		}

		public override void Load(LoadContext context)
		{
			base.Load(context);
			_responseWrapper = context.ResponseWrapper;
		}

		public override void Subscribe()
		{
			base.Subscribe();
			_reelsGame.AutoSpin += OnAutoSpin;
			// Each auto spin tick takes the same path as a spin press.
			_reelsGame.AutoSpinsFinished += OnAutoSpinsFinished;
		}

		public override void Unsubscribe()
		{
			// Guards the case where the reels game was never set.
			if (_reelsGame != null)
			{
				_reelsGame.AutoSpin -= OnAutoSpin;
				_reelsGame.AutoSpinsFinished -= OnAutoSpinsFinished;
			}

			base.Unsubscribe();
		}

		public virtual void Handle(Events.FooterEvents.SpinPressed message)
		{
			// A message already handled by another listener does not start a second spin.
			if (message.Handled)
			{
				return;
			}

			OnSpin();
		}

		public virtual void Handle(Events.FooterEvents.StopPressed message)
		{
			_reelsGame.DoStop();
		}

		private void OnAutoSpin(long count)
		{
			OnSpin();
		}

		/// <summary>
		/// The reels game's auto spins ended: the footer leaves its auto spin mode.
		/// </summary>
		private void OnAutoSpinsFinished(long count)
		{
			MachineEnvironment.EventAggregator.SendMessage(new AutoSpinEvents.End((int)count));
		}

		protected virtual void OnSpin(bool isMaxLinesPressed = false)
		{
			// Example: the bet was changed and max lines is pressed. Lines and feature are raised,
			// the flag is cleared and nothing spins. On the second press the flag is false, so
			// DoSpin runs.
			if (isMaxLinesPressed && _isBetChanged)
			{
				if (!IsBalanceEnough(true))
				{
					return;
				}

				if (_footerComponent.CanSpin)
				{
					_isBetChanged = false;
					return;
				}
			}

			DoSpin();
		}

		protected virtual void DoSpin()
		{
			// These three states spin without charging, so coins are checked and deducted only
			// outside them.
			if (_responseWrapper.CurrentSpinsState != SpinsState.FreeSpins &&
				_responseWrapper.CurrentSpinsState != SpinsState.StartFreeSpins &&
				_responseWrapper.CurrentSpinsState != SpinsState.ReSpins)
			{
				if (!IsBalanceEnough())
				{
					return;
				}

				// The total bet is deducted before the reels start, e.g. 2000 coins with a total
				// of 500 leaves 1500.
				_gameSession.AddToCoinsFromSlot(-_gameFeatureManager.TotalFeatureValue);
			}

			_reelsGame.DoSpin();
		}

		public virtual void Handle(Events.FooterEvents.MaxLinesPressed message)
		{
			_isMaxBetPressed = true;

			if (_reelsGame.GameLogic != null)
			{
				// While the reels are stopping, the max button acts as a stop.
				if (ReelsStates.ActiveStateIs(_reelsGame.GameLogic, ReelsStates.Stopping))
				{
					MachineEnvironment.EventAggregator.SendMessage<Events.FooterEvents.StopPressed>();
				}
				else if (ReelsStates.ActiveStateIs(_reelsGame.GameLogic, ReelsStates.FreeSpin) ||
						 ReelsStates.ActiveStateIs(_reelsGame.GameLogic, ReelsStates.EndReSpin))
				{
					OnSpin();
				}
				else
				{
					OnSpin(true);
				}
			}
			else if (_gameStateMachine.ActiveStateIs("Stop") ||
					 _gameStateMachine.ActiveStateIs("Bonus"))
			{
				MachineEnvironment.EventAggregator.SendMessageAsync<Events.FooterEvents.StopPressed>();
			}
			else if (_gameStateMachine.ActiveStateIs("FreeSpin"))
			{
				OnSpin();
			}
			else
			{
				OnSpin(GetIsMaxBetPressed);
			}

			// Reset so that BetChanged messages arriving outside this handler update _isBetChanged
			// normally.
			_isMaxBetPressed = false;
		}

		protected virtual bool IsBalanceEnough(bool isMaxBet = false)
		{
			var currentCoins = _gameSession.CurrentCoins;
			// Below the minimum bet the popup is shown and false is returned without touching the
			// bet.
			if (currentCoins < _gameFeatureManager.MinFeatureValue)
			{
				RaiseOutOfCoins();
				return false;
			}

			if (isMaxBet)
			{
				// Lines and then feature are raised to their maximum, and each change is announced
				// before validation.
				_gameFeatureManager.SetMaxLines();

				MachineEnvironment.EventAggregator.SendMessageAsync(new BetEvents.LinesChanged(
					_gameFeatureManager.LinesCount,
					_gameFeatureManager.TotalFeatureValue,
					true) { Draw = false });

				_gameFeatureManager.SetMaxFeature();

				MachineEnvironment.EventAggregator.SendMessageAsync(
					new BetEvents.BetChanged(_gameFeatureManager.FeatureValue,
						_gameFeatureManager.TotalFeatureValue,
						true));
			}

			// Even a raised bet is validated; an invalid bet goes through DecreaseTotalBet and
			// stops this spin.
			return IsValidBets();
		}

		private bool IsValidBets()
		{
			if (!_gameFeatureManager.ValidateBet())
			{
				DecreaseTotalBet();
				return false;
			}

			return true;
		}

		private void DecreaseTotalBet()
		{
			// Lets the feature manager adjust the bet, reports OutOfCoins and announces the
			// resulting bet and lines.
			_gameFeatureManager.FixFeature();

			MachineEnvironment.EventAggregator.SendMessage<Shared.Slot.Events.SlotEvents.OutOfCoins>();

			MachineEnvironment.EventAggregator.SendMessageAsync(new BetEvents.BetChanged(_gameFeatureManager.FeatureValue,
				_gameFeatureManager.TotalFeatureValue));

            MachineEnvironment.EventAggregator.SendMessageAsync(new BetEvents.LinesChanged(
				_gameFeatureManager.LinesCount,
				_gameFeatureManager.TotalFeatureValue)
			{ Draw = false});

			// Queues a new spin press, so the spin is retried with the adjusted bet and runs
			// through all the checks again.
			MachineEnvironment.EventAggregator.SendMessageAsync<Events.FooterEvents.SpinPressed>();
		}

		protected async void RaiseOutOfCoins()
		{
			var awaiter = new Core.Awaiter();
			// The popup receives the awaiter. This method resumes when its task completes, then
			// reports the popup closed and ends auto spins with a count of 0.
			awaiter.AddRef();

			MachineEnvironment.EventAggregator.SendMessage(new Shared.Slot.Events.SlotEvents.OutOfCoinsPopup(awaiter));
			MachineEnvironment.EventAggregator.SendMessage<Shared.Slot.Events.SlotEvents.PopupIsOpened>();

			await awaiter.Task;
			MachineEnvironment.EventAggregator.SendMessage<Shared.Slot.Events.SlotEvents.PopupIsClosed>();

			MachineEnvironment.EventAggregator.SendMessageAsync(new AutoSpinEvents.End(0));
		}

		public void Handle(BetEvents.BetChanged message)
		{
			// During a max-bet press with enough coins, the flag is left for OnSpin to manage.
			if (_isMaxBetPressed && IsEnoughForMaxBet)
			{
				return;
			}

			// Changes made by the max-bet button clear the flag; any other bet change sets it.
			_isBetChanged = !message.IsMaxBetButtonPressed;
		}

		public void Handle(Events.FooterEvents.UpgradeButtonPressed message)
		{
			_isBetChanged = true;
		}

		public void Handle(LevelUpEvent message)
		{
			var newMaxFeatureValue = _gameFeatureManager.MaxFeatureValue;
			// The flag is set only when the maximum feature value actually changed, so a level up
			// without a new maximum has no effect.
			if (_lastMaxFeatureValue == newMaxFeatureValue)
			{
				return;
			}

			_lastMaxFeatureValue = newMaxFeatureValue;
			_isBetChanged = true;
		}
	}
}
