/*
 * Starts the free-spin total-win digit animation from either of two points: when the
 * end-of-free-spins state is entered, or when Run is called while the IsFreeSpinsEnd condition
 * does not hold. The state handler is attached in Initialize and detached in Unsubscribe.
 */
using TelmeRia.Core;
using TelmeRia.Core.Actions;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Extensions;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot260.TotalWin
{
    internal class Slot260TotalWinAnimationComponent: TotalWinAnimationComponent
    {

        private readonly IGameStateMachine<SpinResponse> _stm;
        private readonly IConditionProvider _conditionProvider;
        /// <summary>
        /// Looked up by name in Initialize, so Run depends on Initialize having been called first.
        /// </summary>
        private ICondition _isFreeSpinsEnd;
        
        public Slot260TotalWinAnimationComponent(FooterComponent footerComponent, IGameStateMachine<SpinResponse> stm, IResponseProvider<SpinResponse> responseProvider, IConditionProvider conditionProvider) : base(footerComponent)
        {
            _stm = stm;
            _conditionProvider = conditionProvider;
        }

        public override void Initialize()
        {
            base.Initialize();
            // The handler is attached in Initialize rather than in Subscribe, yet it is removed in
            // Unsubscribe.
            _stm.GetEndOfFreeSpins().Entered += StartDigitAnimation;
            _isFreeSpinsEnd = _conditionProvider.GetCondition<ICondition>("IsFreeSpinsEnd");
        }

        public override void Unsubscribe()
        {
            _stm.GetEndOfFreeSpins().Entered -= StartDigitAnimation;
            base.Unsubscribe();
        }

        private void StartDigitAnimation()
        {
            StartDigitAnimationOnFreeSpins();    
        }

        public override void Run(Awaiter<bool> awaiter)
        {
            // When free spins are ending, Run starts nothing, and the animation starts from the
            // end-of-free-spins Entered handler instead.
            if(_isFreeSpinsEnd.IsSatisfied())
                return;
            StartDigitAnimationOnFreeSpins();
        }
    }
}
