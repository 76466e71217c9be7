/*
 * Starts the total-win digit animation on entry to the stop state, but only for bonus responses of
 * the scatter minigame or scatter free-spins type. The animation's target is the response's
 * FreeSpinsAmount.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Extensions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot237;

namespace TelmeRia.Slot.Slot.Slot273.Footer
{
    internal class Slot273TotalWinAnimationComponent : Slot237TotalWinAnimationComponent
    {
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        private readonly IResponseProvider<SpinResponse> _spinResponse;

        public Slot273TotalWinAnimationComponent(
            FooterComponent footerComponent, 
            IGameStateMachine<SpinResponse> stateMachine,
            IResponseProvider<SpinResponse> spinResponse) 
            : base(footerComponent)
        {
            _stateMachine = stateMachine;
            _spinResponse = spinResponse;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _stateMachine.GetStop().Entered += OnStartBonus;
        }

        public override void Unsubscribe()
        {
            _stateMachine.GetStop().Entered -= OnStartBonus;
            base.Unsubscribe();
        }

        /// <summary>
        /// Both checks must pass: a bonus response of any other type does not animate.
        /// </summary>
        private void OnStartBonus()
        {
            if (_spinResponse.Current.IsBonus)
            {
                if (_spinResponse.Current.IsScatterTypeMinigame() || _spinResponse.Current.IsScatterTypeFreeSpins())
                {
                    StartDigitAnimation((long)_spinResponse.Current.FreeSpinsAmount);
                }
            }
        }
    }
}
