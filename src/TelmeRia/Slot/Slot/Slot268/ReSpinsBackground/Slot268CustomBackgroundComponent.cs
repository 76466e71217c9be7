/*
 * Adds entry into the BeginRespins state as one more trigger for the base component's background
 * change. The state is looked up once by name in the constructor. Its handler is attached after
 * the base subscriptions and detached before the base unsubscriptions.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot268.ReSpinsBackground
{
    public class Slot268CustomBackgroundComponent : CustomBackgroundComponent
    {
        private readonly IResponseState<SpinResponse> _beginReSpins;

        /// <summary>
        /// These default ids for the background node and its state names are passed unchanged to
        /// the base.
        /// </summary>
        public Slot268CustomBackgroundComponent(
            IGameStateMachine stm,
            string backgroundId = "background",
            string regularBackground = "default",
            string freeSpinBackground = "fs",
            string respinBackground = "respin")
            : base(backgroundId, regularBackground, freeSpinBackground, respinBackground)
        {
            _beginReSpins = stm.GetState<ResponseState<SpinResponse>>("BeginRespins");
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _beginReSpins.ParamedEntered += ChangeBackground;
        }

        public override void Unsubscribe()
        {
            _beginReSpins.ParamedEntered -= ChangeBackground;
            base.Unsubscribe();
        }
    }
}
