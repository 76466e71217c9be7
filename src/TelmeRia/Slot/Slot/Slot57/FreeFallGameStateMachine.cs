using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot57
{
    /// <summary>
    /// The game state machine of the free fall machines: a regular spin whose win lines have played,
    /// and a start on such a response (a restored collapse), go on to MakeRequest for the next fall
    /// instead of Idle (FreeFallTransition). Free spins request their next spin by themselves.
    /// </summary>
    public class FreeFallGameStateMachine : GameStateMachine<SpinResponse>
    {
        private FreeFallTransition _initToFall;
        private FreeFallTransition _regularSpinToFall;

        public FreeFallGameStateMachine(IFramePulse pulse, ISpinRequestor<SpinResponse> spinRequestor)
            : base(pulse, spinRequestor)
        {
        }

        public IResponseTransition<SpinResponse> InitToFall => _initToFall;

        public IResponseTransition<SpinResponse> RegularSpinToFall => _regularSpinToFall;

        /// <summary>
        /// Added before the common transitions, so they are tested before RegularSpinToIdle and
        /// InitToIdle; the other exits of both states need a bonus, scatter or free spins, which a
        /// fall excludes.
        /// </summary>
        protected override void CreateTransitions()
        {
            _initToFall = new FreeFallTransition(_makeRequest, ResponseHolder);
            _initGame.AddTransition(_initToFall);

            _regularSpinToFall = new FreeFallTransition(_makeRequest, ResponseHolder);
            _regularSpin.AddTransition(_regularSpinToFall);

            base.CreateTransitions();
        }
    }
}
