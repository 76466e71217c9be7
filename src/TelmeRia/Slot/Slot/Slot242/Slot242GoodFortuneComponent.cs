/*
 * Wires the slot-242 good-fortune feature to the respins state machine, and never starts it from a
 * jackpot or from free spins. GetStateMachineInternal resolves that machine and stores it in
 * _stateMachine, and Initialize later reads that field.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.RespinsSlot;
namespace TelmeRia.Slot.Slot.Slot242
{
    internal class Slot242GoodFortuneComponent : Slot147.Slot147GoodFortuneComponent
    {
        private IRespinsStateMachine<SpinResponse> _stateMachine;

        public Slot242GoodFortuneComponent(int probability, int minimalWinMultiplier) : base(probability, minimalWinMultiplier)
        {
        }

        public override void Initialize()
        {
            base.Initialize();

            // _stateMachine is assigned only in GetStateMachineInternal, so that method must
            // already have run by this point or the dereference fails with a null reference.
            AddAnimationOnTransition(_stateMachine.MakeRequestToStopBeginRespins);
        }

        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            return _stateMachine = MachineEnvironment.GetGameStateMachine<IRespinsStateMachine<SpinResponse>>();
        }

        /// <summary>
        /// Overriding both start checks to return false leaves the base component with no jackpot-
        /// or free-spins-triggered start for this slot.
        /// </summary>
        protected override bool IsStartByJackpot(SpinResponse current)
        {
            return false;
        }

        protected override bool IsStartByFreeSpins(SpinResponse current, SpinResponse previous)
        {
            return false;
        }
    }
}
