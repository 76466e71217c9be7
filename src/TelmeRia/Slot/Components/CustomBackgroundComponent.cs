using Monosyne.Ext;
using Monosyne.Scene.V3;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Components
{
    /// <summary>
    /// Switches the machine's background node between its regular, free spins and respins states:
    /// the state follows each response as the game starts and as each spin is requested, and goes
    /// back to regular when free spins end.
    /// </summary>
    public class CustomBackgroundComponent : SlotComponent
    {
        protected readonly string _backgroundId;
        protected readonly string _regularBackground;
        protected readonly string _freeSpinBackground;
        protected readonly string _respinBackground;

        protected ControlNode _background;

        public CustomBackgroundComponent(string backgroundId = "background", string regularBackground = "default",
            string freeSpinBackground = "fs", string respinBackground = "respin")
        {
            _backgroundId = backgroundId;
            _regularBackground = regularBackground;
            _freeSpinBackground = freeSpinBackground;
            _respinBackground = respinBackground;
        }

        public override void Initialize()
        {
            base.Initialize();
            _background = MachineEnvironment.SlotScene.FindById<ControlNode>(_backgroundId);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.ParamedEntering += ChangeBackground;
            GameStateMachine.MakeRequest.ParamedEntering += ChangeBackground;
            GameStateMachine.EndOfFreeSpins.Exited += ShowRegularBackground;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntering -= ChangeBackground;
                GameStateMachine.MakeRequest.ParamedEntering -= ChangeBackground;
                GameStateMachine.EndOfFreeSpins.Exited -= ShowRegularBackground;
            }

            base.Unsubscribe();
        }

        /// <summary>
        /// Respins come before free spins: a respin during free spins shows the respins state.
        /// </summary>
        protected void ChangeBackground(SpinResponse current, SpinResponse previous)
        {
            if (current.ReSpinCount > 0)
                ShowRespinBackground();
            else if (current.FreeSpins.Count > 0)
                ShowFreeSpinBackground();
            else
                ShowRegularBackground();
        }

        protected virtual void ShowRegularBackground()
        {
            _background.PostStateMachineEvent(_regularBackground);
        }

        protected virtual void ShowFreeSpinBackground()
        {
            _background.PostStateMachineEvent(_freeSpinBackground);
        }

        protected virtual void ShowRespinBackground()
        {
            _background.PostStateMachineEvent(_respinBackground);
        }
    }
}
