using TelmeRia.Slot.Events.AutoSpinEvents;
using TelmeRia.Slot.Events.FooterEvents;
using TelmeRia.Slot.Footer;

namespace TelmeRia.Slot.SlotCommon.Slot57
{
    /// <summary>
    /// The spin logic of a slot on the game state machine that runs the auto spins itself: an auto
    /// spin start puts the auto spin animations on the machine (CreateAutoSpinAnimation) and spins
    /// once per return to Idle, counting the spins down (UpdateCount); when they run out or the
    /// player stops them, the regular animations come back (CreateRegularSpinAnimation) and the
    /// auto spin End is sent.
    /// </summary>
    internal class AutoSpinGameLogicComponentListener : SpinGameLogicComponentListener
    {
        private int _autoSpinsCount;

        public AutoSpinGameLogicComponentListener(FooterComponent footerComponent) : base(footerComponent)
        {
        }

        protected int AutoSpinsCount => _autoSpinsCount;

        public override void Subscribe()
        {
            base.Subscribe();
            _gameStateMachine.Idle.Entered += OnIdleEntered;
        }

        public override void Unsubscribe()
        {
            if (_gameStateMachine != null)
            {
                _gameStateMachine.Idle.Entered -= OnIdleEntered;
            }

            base.Unsubscribe();
        }

        public override void Handle(Start message)
        {
            _autoSpinsCount = message.Count;
            MachineEnvironment.SlotState.IsAutospins = true;
            CreateAutoSpinAnimation();
            if (MachineEnvironment.SlotState.IsIdle)
            {
                AutoSpin();
            }
        }

        public override void Handle(StopAutoSpinPressed message)
        {
            StopAutoSpins();
        }

        public override void Handle(Events.FooterEvents.StopPressed message)
        {
            OnStop();
        }

        protected virtual void CreateAutoSpinAnimation()
        {
        }

        protected virtual void CreateRegularSpinAnimation()
        {
        }

        /// <summary>
        /// One auto spin is used: the count left goes down and is sent to the footer.
        /// </summary>
        protected virtual void UpdateCount()
        {
            _autoSpinsCount--;
            MachineEnvironment.EventAggregator.SendMessage(new CountUpdate(_autoSpinsCount));
        }

        protected void OnStop()
        {
            _gameStateMachine.DoStop();
        }

        private void OnIdleEntered()
        {
            if (MachineEnvironment.SlotState.IsAutospins)
            {
                AutoSpin();
            }
        }

        private void AutoSpin()
        {
            if (_autoSpinsCount <= 0)
            {
                StopAutoSpins();
                return;
            }

            UpdateCount();
            OnSpin();
        }

        private void StopAutoSpins()
        {
            if (!MachineEnvironment.SlotState.IsAutospins)
            {
                return;
            }

            _autoSpinsCount = 0;
            MachineEnvironment.SlotState.IsAutospins = false;
            CreateRegularSpinAnimation();
            MachineEnvironment.EventAggregator.SendMessage(new End(0));
        }
    }
}
