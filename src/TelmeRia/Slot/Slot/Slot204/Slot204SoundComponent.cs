namespace TelmeRia.Slot.Slot.Slot204
{
    using TelmeRia.Slot.Slot.Slot137;

    using Slots.Common;

    /// <summary>
    /// Slot204 sound component 
    /// </summary>
    internal class Slot204SoundComponent : Slot137SoundComponent, IListener<Slot204Events.BaseRespinStarted>
    {
        #region Constructors

        /// <summary>
        /// Create instance <see cref="TelmeRia.Slot.Slot.Slot204.Slot204SoundComponent"/>.
        /// </summary>
        /// <param name="freeSpinSoundName">Free spin sound name.</param>
        /// <param name="autoSpinSoundName">Auto spin sound name.</param>
        /// <param name="respinSoundName">Respin sound name.</param>
        public Slot204SoundComponent(string freeSpinSoundName = "free_spins_bg", string autoSpinSoundName = "reels_spin_1", string respinSoundName = "respin_background")
            : base(freeSpinSoundName, autoSpinSoundName, respinSoundName)
        {
        }

        #endregion Constructors

        #region Methods

        public void Handle(Slot204Events.BaseRespinStarted message)
        {
            PlayAutoSpinSound();
            // Subscribed per respin rather than once, so ordinary stops outside a respin leave the
            // sound alone.
            GameStateMachine.Stop.Entered += StopBaseRespinSound;
        }

        private void StopBaseRespinSound()
        {
            // Detached first so the handler runs only for the stop ending this respin; the next
            // respin subscribes again.
            GameStateMachine.Stop.Entered -= StopBaseRespinSound;

            // During auto spins the same sound keeps playing, so it is left running.
            if (!IsAutoSpins)
                StopAutoSpinSound();
        }

        /// <summary>
        /// Unsubscribe from game state events.
        /// </summary>
        public override void Unsubscribe()
        {
            // Detaches a handler still pending if shutdown comes mid-respin.
            if (GameStateMachine != null)
                GameStateMachine.Stop.Entered -= StopBaseRespinSound;

            base.Unsubscribe();
        }

        #endregion Methods
    }
}
