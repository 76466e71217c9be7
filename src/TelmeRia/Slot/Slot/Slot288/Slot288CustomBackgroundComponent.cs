/*
 * Switches the slot background in step with the game state machine, extending the Slot197
 * background component with a hook on the BeginFreeSpins state. Subscribe attaches the inherited
 * ChangeBackground handler just before the InitGame, MakeRequest and BeginFreeSpins states are
 * entered and after EndOfRespins is entered. It attaches the inherited ShowRegularBackground when
 * EndOfFreeSpins exits, and Unsubscribe detaches the same set.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Slot.Slot.Slot197.Respins;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot288
{
    public class Slot288CustomBackgroundComponent : Slot197CustomBackgroundComponent
    {
        /// <summary>
        /// Resolved once in the constructor from the passed state machine by the state name
        /// BeginFreeSpins; both Subscribe and Unsubscribe use it.
        /// </summary>
        readonly IResponseState<SpinResponse> _beginFreeSpins;

        public Slot288CustomBackgroundComponent(
            IGameStateMachine stm,
            string backgroundId = "background",
            string regularBackground = "default",
            string freeSpinBackground = "fs",
            string respinBackground = "respin")
            : base(backgroundId, regularBackground, freeSpinBackground, respinBackground)
        {
            _beginFreeSpins = stm.GetState<ResponseState<SpinResponse>>("BeginFreeSpins");
        }

        /// <summary>
        /// Does not call base.Subscribe, so this set of handlers replaces the base component's own
        /// subscriptions; any handler added here must also be removed in Unsubscribe.
        /// </summary>
        public override void Subscribe()
        {
            GameStateMachine.InitGame.ParamedEntering += ChangeBackground;
            GameStateMachine.MakeRequest.ParamedEntering += ChangeBackground;
            GameStateMachine.EndOfFreeSpins.Exited += ShowRegularBackground;
            // The end-of-respins hook is attached only when the machine also implements the
            // respins interface for SpinResponse; other machines skip it.
            if (GameStateMachine is IRespinsStateMachine<SpinResponse> stm)
            {
                stm.EndOfRespins.ParamedEntered += ChangeBackground;
            }

            _beginFreeSpins.ParamedEntering += ChangeBackground;
            MachineEnvironment.EventAggregator.AddListener(this);
        }
        
        public override void Unsubscribe()
        {
            // Only the state machine handlers are guarded by this null check; the BeginFreeSpins
            // handler and the aggregator listener are removed either way.
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntering -= ChangeBackground;
                GameStateMachine.MakeRequest.ParamedEntering -= ChangeBackground;
                GameStateMachine.EndOfFreeSpins.Exited -= ShowRegularBackground;
                if (GameStateMachine is IRespinsStateMachine<SpinResponse> stm)
                {
                    stm.EndOfRespins.ParamedEntered -= ChangeBackground;
                }
            }

            _beginFreeSpins.ParamedEntering -= ChangeBackground;
            MachineEnvironment.EventAggregator.RemoveListener(this);
        }
    }
}
