/*
 * Owns the base game's state machine and acts as its spin requestor, passing itself to the machine
 * it creates. Calls come in a set order. ProcessEnvironment takes the response converter and
 * registers for LinesChanged. Load stores context services and creates the machine, and Initialize
 * takes the cheat area and bet manager that DoRequest needs. OnSlotStarted then hands the machine
 * to the slot state and starts it from the start-game response. A LinesChanged message stops the
 * reels.
 */
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.CheatArea;
using TelmeRia.Slot.Common;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.ReplaceWithCommonClasses;
using TelmeRia.Slot.SlotCommon.Slot57;
using TelmeRia.Shared.Managers;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Network.ApiRequests;
using Slots.Common.Slot;
using TelmeRia.Shared.Slot.EnvironmentComponents;

namespace TelmeRia.Slot.SlotCommon.GameStateMachine
{
    class NewGameStateMachineComponent : BaseGameLogicComponent,
        ISpinRequestor<SpinResponse>,
        IListener<LinesChanged>
    {
        protected ResponseConverter _respConverter;
        protected ISlotRequestFacade _requestFacade;
        protected IGameService _gameService;
        protected GameFeatureManager _gameFeatureManager;
        protected GameInfo _gameInfo;
        protected AbstractCheatArea _cheatArea;
        protected CancellationTokenSource _cancellationTokenSource;

        protected IGameStateMachine<SpinResponse> _gameStateMachine;
        protected ResponseWrapper _responseWrapper;
        private NewReelsGame _reelsGame;
        protected GameEnvironment _gameEnvironment;
        protected SlotStateProvider _slotState;
        protected SlotFeatures _pluginFeatures;

        public override void Dispose()
        {
            // The null-conditional lets Dispose run when the environment was never set; the
            // listener added in ProcessEnvironment is removed here.
            MachineEnvironment?.EventAggregator.RemoveListener(this);
            base.Dispose();
        }

        public override void ProcessEnvironment()
        {
            _respConverter = MachineEnvironment.ResponseConverter;
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            // Stays null when the context's reels game is not a NewReelsGame, and then Handle does
            // nothing.
            _reelsGame = context.ReelsGame as NewReelsGame;
            _requestFacade = context.SlotRequestFacade;
            _gameService = context.GameService;
            _gameInfo = context.GameInfo;
            _cancellationTokenSource = context.CancellationTokenSource;
            _responseWrapper = context.ResponseWrapper;
            _gameEnvironment = context.GameEnvironment;

            _slotState = context.SlotState;

            _pluginFeatures = context.PluginFeatures;
            CreateGameStateMachine();
        }

        protected virtual void CreateGameStateMachine()
        {
            _gameStateMachine = new GameStateMachine<SpinResponse>(_framePulse, this);
            _gameStateMachine.Initialize();
            // The cast throws when the machine does not derive from AbstractGameStateMachine.
            _gameEnvironment.AbstractGameStateMachine = (AbstractGameStateMachine)_gameStateMachine;
        }

        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            return _gameStateMachine;
        }


        public override void Initialize()
        {
            base.Initialize();
            _cheatArea = MachineEnvironment.CheatArea;
            _gameFeatureManager = MachineEnvironment.BetManager;
        }

        public override void OnSlotStarted()
        {
            base.OnSlotStarted();

            // Converts the API start-game response into the ReelNetAPI model, whose embedded spin
            // response seeds DoStart.
            var startFreeSpins =_respConverter.Convert<Slots.Common.API.Model.Machine.StartGameResponse, TelmeRia.Core.ReelNetAPI.StartGameResponse>(_responseWrapper.GameResponse);
            _slotState.SetStateMachine(_gameStateMachine);
            // Pending free spins go on once FreeSpinRecovery is entered (its enter action done).
            _gameStateMachine.FreeSpinRecovery.Entered += _gameStateMachine.Resume;
            // Hooking Entered before DoStart means a recovery entered during start still resumes.
            // Each call to OnSlotStarted adds one more handler.
            _gameStateMachine.DoStart(startFreeSpins.SpinResponse);
        }

        public virtual async Task<SpinResponse> DoRequest()
        {
            // No multiplier data is sent, and the token comes from the load context's cancellation
            // source. The last cheat is reset only after a response returns.
            var apiResponse = await MachineEnvironment.SpinFacade.SpinAsync(_gameFeatureManager, _gameInfo.gameSubTypeId, _cheatArea, null, _cancellationTokenSource.Token);
            _cheatArea.LastCheat = ApiRequest.Cheat.physics;
            return apiResponse;
        }

        public void Handle(LinesChanged message)
        {
            _reelsGame?.DoStop();
        }
    }
}
