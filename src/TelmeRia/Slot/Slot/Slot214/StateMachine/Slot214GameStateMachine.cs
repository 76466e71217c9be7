/*
 * Extends the respins state machine with three free-spin transitions, added after the base ones.
 * Stop moves to EndOfFreeSpins when a bonus response ends a run of free spins, as tested in
 * StopToEndFreeSpins. EndOfFreeSpins moves on to Bonus. Bonus returns to regular spins once the
 * response has no free spins.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.RespinsSlot;
using TelmeRia.Slot.Slot.Slot211.StateMachine;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot214.StateMachine
{
    internal class Slot214GameStateMachine<TResponse> : RespinsStateMachine<TResponse> where TResponse : SpinResponse
    {
        public BonusToRegularSpin<TResponse> BonusToIdle { get; private set; }
        public StopToEndFreeSpins<TResponse> StopToEndFreeSpins { get; private set; }
        public EndFreeSpinToBonus<TResponse> EndFreeSpinToBonus { get; private set; }

        public Slot214GameStateMachine(
            IFramePulse pulse,
            ISpinRequestor<TResponse> spinRequestor) : base(pulse, spinRequestor)
        {
        }

        protected override void CreateTransitions()
        {
            // The base call runs first so the states and fields used below, such as _regularSpin,
            // _bonus and _endOfFreeSpins, are already set up.
            base.CreateTransitions();

            BonusToIdle = new BonusToRegularSpin<TResponse>(_regularSpin, ResponseHolder);
            Bonus.AddTransition(BonusToIdle);
            
            EndFreeSpinToBonus = new EndFreeSpinToBonus<TResponse>(_bonus, ResponseHolder);
            EndOfFreeSpins.AddTransition(EndFreeSpinToBonus);

            StopToEndFreeSpins = new StopToEndFreeSpins<TResponse>(_endOfFreeSpins, ResponseHolder);
            Stop.AddTransition(StopToEndFreeSpins);
        }
    }
}
