/*
 * State controller for GoodFortune. Its enter action is the show action of the good-fortune
 * controller.
 */
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Slot.Slot.Slot268.GoodFortune;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot268.StateControllers
{
    public class Slot268GoodFortuneStateController : StateMachineStateControllerBase
    {
        private readonly Slot268GoodFortuneController _fortuneController;

        protected override string StateName
        {
            get { return "GoodFortune"; }
        }

        public Slot268GoodFortuneStateController(Slot268GoodFortuneController fortuneController)
        {
            _fortuneController = fortuneController;
        }

        /// <summary>
        /// The controller is asked again on every call rather than the action being cached here.
        /// </summary>
        internal override AbstractIntervalAction GetStateEnterAction()
        {
            return _fortuneController.GetShowAction();
        }
    }
}
