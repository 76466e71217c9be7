/*
 * Connects the walking-wild controller to the game state machine. On each make-request state
 * entry, it passes the current and previous spin responses to the controller, but only while the
 * respins condition is satisfied. On the init-to-respins recovery transition, it rebuilds the
 * controller's icon lists from the stored responses instead. Run asks the controller to refresh
 * the icons, and Deinitialize stops the controller's delay timer before base teardown.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Shared.Slot.SlotCommon.Slot268;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;

namespace TelmeRia.Slot.Slot.Slot268.Moving
{
    public class Slot268WalkingWildComponent : SlotComponent, IRunnerComponent
    {
        private readonly IGameStateMachine<SpinResponse> _stm;
        private readonly ICondition _isReSpinsStartOrEndOrReSpins;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly Slot268WalkingWildController _walkingWildController;

        public Slot268WalkingWildComponent(
            IGameStateMachine<SpinResponse> stm,
            IConditionProvider conditionProvider,
            IResponseProvider<SpinResponse> responseProvider,
            Slot268WalkingWildController walkingWildController)
        {
            _stm = stm;
            _responseProvider = responseProvider;
            _walkingWildController = walkingWildController;
            // The condition is fetched once by name here and then evaluated on every request.
            _isReSpinsStartOrEndOrReSpins = conditionProvider.GetCondition<ICondition>("IsReSpinsStartOrEndOrReSpins");
        }

        public override void Initialize()
        {
            base.Initialize();

            _walkingWildController.Initialize();
        }

        public override void Subscribe()
        {
            base.Subscribe();

            GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequest;
            _stm.GetInitToRespinsRecovery().Triggered += OnInitGameToReSpinsRecovery;
        }

        public override void Unsubscribe()
        {
            // Handlers are detached only when GameStateMachine is set. base.Unsubscribe runs in
            // either case.
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequest;
                _stm.GetInitToRespinsRecovery().Triggered -= OnInitGameToReSpinsRecovery;
            }

            base.Unsubscribe();
        }

        private void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {
            // Outside respins the controller is not called at all, so its recorded positions and
            // collide icons stay as they were.
            if (!_isReSpinsStartOrEndOrReSpins.IsSatisfied())
            {
                return;
            }

            _walkingWildController.MovingProcess(current, previous);
        }

        private void OnInitGameToReSpinsRecovery(Monosyne.Events.Event e)
        {
            // Responses come from the provider because the transition event carries no spin data.
            _walkingWildController.OnInitGameProcess(_responseProvider.Current, _responseProvider.Previous);
        }

        public void Run(Awaiter<bool> awaiter)
        {
            // The controller skips this refresh while collide icons from the latest response are
            // pending.
            _walkingWildController.ConditionalRefreshCharacterIcons();
        }

        public override void Deinitialize()
        {
            // Stops any pending collide-delay timer. The call does nothing if no timer was ever
            // created.
            _walkingWildController.TimerStop();
            base.Deinitialize();
        }
    }
}
