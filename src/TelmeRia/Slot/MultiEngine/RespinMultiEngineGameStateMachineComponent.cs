using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.MultiEngine
{
    /// <summary>
    /// The game state machine component of a multi-engine slot with re-spins: its machine is a
    /// RespinsStateMachine (or a subclass's), which the component and the environment both follow.
    /// </summary>
    class RespinMultiEngineGameStateMachineComponent : MultiEngineGameStateMachineComponent
    {
        /// <summary>
        /// The machine as re-spin machine; Load hands it to the base component as its game state machine.
        /// </summary>
        protected new RespinsStateMachine<SpinResponse> _gameStateMachine;

        public RespinMultiEngineGameStateMachineComponent(int animEngineIndex = -1) : base(animEngineIndex)
        {
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            base._gameStateMachine = _gameStateMachine;
        }

        protected override void CreateGameStateMachine()
        {
            _gameStateMachine = new RespinsStateMachine<SpinResponse>(_framePulse, this);
            _gameStateMachine.Initialize();
            _gameEnvironment.AbstractGameStateMachine = _gameStateMachine;
        }
    }
}
