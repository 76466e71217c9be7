using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot178
{    
    /// <summary>
    /// FreeSpinsBgComponent
    /// </summary>
    internal class Slot178FreeSpinsBgComponent : Slot155.Slot155FreeSpinsBgComponent
    {
        /// <summary>
        /// Initializes the component
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // Subscribed after base initialization; Unsubscribe removes the same handler.
            GameStateMachine.FreeSpin.ParamedEntering += FreeSpinOnParamedEntering;
        }

        /// <summary>
        /// Unsubscribes the component
        /// </summary>
        public override void Unsubscribe()
        {
            // The state machine can be null if Unsubscribe runs before initialization finished.
            if (GameStateMachine != null)
            {
                GameStateMachine.FreeSpin.ParamedEntering -= FreeSpinOnParamedEntering;
            }

            base.Unsubscribe();
        }

        /// <summary>
        /// Handler for FreeSpin state entering
        /// </summary>
        /// <param name="current">Current spin <see cref="SpinResponse"/></param>
        /// <param name="previous">Previous spin <see cref="SpinResponse"/></param>
        private void FreeSpinOnParamedEntering(SpinResponse current, SpinResponse previous)
        {
            // A null response leaves the background unchanged.
            if (current != null)
            {
                // Any remaining free spins keep the background shown; zero hides it.
                if (current.FreeSpins.Count > 0)
                {
                    ShowFreeSpinsBg();
                }
                else
                {
                    HideFreeSpinsBg();
                }
            }
        }

        /// <summary>
        /// When scatter icons come to reels
        /// </summary>
        /// <param name="current">Current spin <see cref="SpinResponse"/></param>
        /// <param name="previous">Previous spin <see cref="SpinResponse"/></param>
        protected override void ScatterOnParamedEntered(SpinResponse current, SpinResponse previous)
        {
        }
    }
}
