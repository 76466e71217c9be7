using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Managers;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using Slots.Common;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Slot.Components
{
    /// <summary>
    /// Starts the bonus game (minigame) when the game state machine enters Bonus, or BonusRecovery
    /// when the game restarts in the middle of one (a machine on the reels game's game logic: its Bonus and
    /// BonusRecovery), and resumes the machine when the minigame is over.
    /// The minigame is started through SlotEvents.OnBonus: its host holds the awaiter until the
    /// minigame ends and sets a false result when it did not finish normally, in which case the
    /// server's pending bonus is cancelled so that the next start game does not restore it again.
    /// The bonus round is the one the player chose in the last spin result.
    /// </summary>
    public class StartBonusComponent : EnvironmentComponent
    {
        protected readonly bool _isClearScreen;

        protected ResponseWrapper _responseWrapper;
        protected GameInfo _gameInfo;
        protected IGameService _gameService;
        protected GameFeatureManager _gameFeatureManager;

        public StartBonusComponent(bool isClearScreen = true)
        {
            _isClearScreen = isClearScreen;
        }

        public override void Initialize()
        {
            base.Initialize();
            _responseWrapper = MachineEnvironment.ResponseWrapper;
            _gameInfo = MachineEnvironment.GameInfo;
            _gameService = MachineEnvironment.GameService;
            _gameFeatureManager = MachineEnvironment.BetManager;

            if (GameStateMachine == null)
            {
                MachineEnvironment.ReelsGame.Bonus += OnBonus;
                MachineEnvironment.ReelsGame.BonusRecovery += OnBonusRecovery;
                return;
            }

            GameStateMachine.Bonus.Entered += OnBonus;
            GameStateMachine.BonusRecovery.Entered += OnBonusRecovery;
        }

        public override void Deinitialize()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.Bonus.Entered -= OnBonus;
                GameStateMachine.BonusRecovery.Entered -= OnBonusRecovery;
            }
            else if (MachineEnvironment != null)
            {
                MachineEnvironment.ReelsGame.Bonus -= OnBonus;
                MachineEnvironment.ReelsGame.BonusRecovery -= OnBonusRecovery;
            }

            base.Deinitialize();
        }

        protected virtual async void OnBonus()
        {
            await StartBonusAsync(false);
        }

        protected virtual async void OnBonusRecovery()
        {
            await StartBonusAsync(true);
        }

        /// <summary>
        /// bonusId, when given, is the round to start; otherwise GetBonusId says which.
        /// </summary>
        protected virtual async Task StartBonusAsync(bool isRestored, int bonusId = -1)
        {
            var startParams = GetStartParams(isRestored, bonusId);
            var completed = await PlayMinigameAsync(startParams);

            MachineEnvironment.EventAggregator.SendMessage(new SlotEvents.BonusFinished { BonusId = startParams.StartRound });

            if (_isDisposed)
            {
                return;
            }

            ResumeSlot(completed);
        }

        /// <summary>
        /// Hands the parameters to the minigame host and waits for the minigame to end. Returns
        /// whether the bonus game is completed on the server.
        /// </summary>
        protected Task<bool> PlayMinigameAsync(MinigameStartParams startParams)
        {
            return PlayMinigameAsync(MachineEnvironment.EventAggregator, _gameService, _gameInfo.gameSubTypeId, startParams);
        }

        /// <summary>
        /// The minigame host holds the awaiter of SlotEvents.OnBonus until the minigame ends; a minigame that did not
        /// finish has its bonus cancelled on the server, whose answer says whether it is completed.
        /// </summary>
        public static async Task<bool> PlayMinigameAsync(IEventAggregator eventAggregator, IGameService gameService, int subGameId,
            MinigameStartParams startParams, CancellationToken token = default)
        {
            var awaiter = new Awaiter<bool>(true);
            awaiter.AddRef();
            eventAggregator.SendMessage(new SlotEvents.OnBonus(awaiter, startParams));
            await awaiter.Task.WaitAsync(token);

            if (awaiter.Result)
            {
                return true;
            }

            try
            {
                return (await gameService.CancelBonusRestore(subGameId)).bonusGameCompleted;
            }
            catch (Exception)
            {
                // The request can fail once the minigame is already gone; the slot resumes anyway.
                return true;
            }
        }

        protected virtual MinigameStartParams GetStartParams(bool isRestored, int bonusId = -1)
        {
            return new MinigameStartParams
            {
                IsRestored = isRestored,
                ClearScreen = _isClearScreen,
                SubGameId = _gameInfo.gameSubTypeId,
                StartRound = bonusId >= 0 ? bonusId : GetBonusId(),
                LinesCount = _gameFeatureManager.LinesCount,
                Bet = _gameFeatureManager.Feature,
                SceneVersion = MachineEnvironment.SlotParams.SceneVersion,
                ShowFooter = MachineEnvironment.SlotParams.ShowFooterInMiniGame
            };
        }

        protected virtual int GetBonusId()
        {
            return SpinResult?.bonusChoosenRoom ?? _responseWrapper.GameResponse.lastSpinResult.bonusChoosenRoom;
        }

        /// <summary>
        /// After a restored bonus the recovery response stops being a bonus once the bonus game is
        /// completed, so the machine goes back through InitGame instead of into the bonus again.
        /// After a bonus whose spin also holds a scatter, or ends the free spins, the response stops
        /// being a bonus, so the scatter stage goes on to its free spins instead of into the bonus
        /// again (ScatterToBonus), and the end of the free spins on to Idle (EndFreeSpinToIdle).
        /// </summary>
        protected virtual void ResumeSlot(bool bonusGameCompleted = true)
        {
            if (GameStateMachine == null)
            {
                ReelsStates.GoTo(MachineEnvironment.GameLogic, ReelsStates.NextProcess);
                return;
            }

            if (GameStateMachine.ActiveStateIs(GameStateMachineStates.BonusRecovery))
            {
                GameStateMachine.BonusRecovery.CurrentResponse.IsBonus = !bonusGameCompleted;
            }
            else if (GameStateMachine.Bonus.CurrentResponse.IsScatter ||
                     new IsFreeSpinsEnd<SpinResponse>().IsSatisfied(GameStateMachine.Bonus.CurrentResponse, GameStateMachine.Bonus.PreviousResponse))
            {
                GameStateMachine.Bonus.CurrentResponse.IsBonus = false;
            }

            GameStateMachine.Resume();
        }
    }
}
