/*
 * Runs one wheel-of-fortune bonus round. InitializeData gathers the cancellation source, the state
 * machine and the scene, then builds a leftward wheel controller whose sector changes play the
 * scene's click. Run waits for the start press, starts the wheel and fetches the chosen sector. It
 * lets the wheel spin for the Rotation time, stops it on that sector and awaits a semaphore until
 * the stop completes. It then plays the win and hide steps and returns that sector's prize.
 * Cancellation is checked between the awaited steps and surfaces as OperationCanceledException.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Components.ProgressPanel;
using Monosyne;
using TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot148.Scatter
{
    internal class Slot148WheelOfFortuneBonus : ProgressBonus
    {
        private readonly IWheelOfFortuneParameters _parameters;

        private IWheelOfFortuneScene _scene;
        private LinearWheelController _wheelController;
        private IGameStateMachine<SpinResponse> _stateMachine;
        private CancellationTokenSource _cancellationTokenSource;

        public Slot148WheelOfFortuneBonus(IEventAggregator eventAggregator,
            IWheelOfFortuneParameters parameters, List<int> bonusIds)
            : base(eventAggregator)
        {
            _parameters = parameters;
            // Ids of the minigames this bonus handles; the component checks each spin result
            // against this list.
            BonusIds = bonusIds;
        }

        public override void InitializeData(MachineEnvironment machineEnvironment)
        {
            base.InitializeData(machineEnvironment);

            _cancellationTokenSource = machineEnvironment.CancellationTokenSource;
            _stateMachine = machineEnvironment.GetGameStateMachine<IGameStateMachine<SpinResponse>>();
            // The scene must exist before InitializeController, which reads its holders, items and
            // stop holder.
            _scene = GetScene(machineEnvironment);

            InitializeController(_scene);
        }

        private void InitializeController(IWheelOfFortuneScene scene)
        {
            // Leftward motion is fixed here; holders and items arrive in the scene's item_N order.
            var helper = new LinearWheel.DirectionHelpers.LeftDirectionHelper(scene.Holders, scene.Items,
                scene.StopHolder, _parameters);

            _wheelController = new LinearWheelController(scene.Wheel.FramePulse,
                helper, _parameters);

            _wheelController.SectorChanged += _scene.WheelControllerSectorChanged;
        }

        public override async Task<ProgressBonusResult> Run(SpinResult spinResult)
        {
            CancellationToken token = _cancellationTokenSource.Token;

            // True when the stop state has no previous response; the scene then skips the button
            // sound.
            await _scene.ExecuteActionBeforeRotateAsync(_stateMachine.Stop.PreviousResponse == null);
            token.ThrowIfCancellationRequested();

            await _scene.RotateAsync();
            token.ThrowIfCancellationRequested();

            // Started before the request, so the wheel is already spinning while the server
            // answers.
            _wheelController.Start();

            var response = await MiniGameRequestor.SendScatterRequestAsync(0);
            // A missing response is turned into a cancellation so the caller's cancel handler ends
            // the bonus quietly; the wheel is halted first, since no Stop will come for it.
            if (response == null)
            {
                _wheelController.Cancel();
                throw new OperationCanceledException("response is null");
            }

            // The wheel keeps spinning for the configured Rotation time, 5000 ms for Slot148,
            // before stopping is requested; a cancel during that wait halts it.
            try
            {
                await GameTimer.Wait(_parameters.Rotation, token: token);
            }
            catch (OperationCanceledException)
            {
                _wheelController.Cancel();
                throw;
            }

            int sector = response.Choose;
            // Starts empty with a maximum of one, so the wait below blocks until the wheel's
            // cleaning step releases it once.
            var semaphore = new SemaphoreSlim(0, 1);
            _wheelController.Stop(sector, semaphore);

            // Returns after the landed wheel releases the semaphore, or throws if the token is
            // cancelled first.
            await semaphore.WaitAsync(token);

            await _scene.WinAsync();
            token.ThrowIfCancellationRequested();

            await _scene.HideAsync();

            return GetSlotBonusResult(response);
        }

        protected virtual ProgressBonusResult GetSlotBonusResult(ScatterResponse response)
        {
            // Indexed by the chosen sector, so ScatterInfos needs an entry for every wheel item Id
            // the server can return.
            var scatterInfo = response.ScatterInfos[response.Choose];

            return new ProgressBonusResult
            {
                ScatterInfo = scatterInfo,
                ProgressivePrize = response.ProgressivePrize
            };
        }

        protected virtual IWheelOfFortuneScene GetScene(MachineEnvironment machineEnvironment)
        {
            // Overridable so that a derived bonus can supply its own scene.
            return new Slot148WheelOfFortuneScene(machineEnvironment);
        }
    }
}
