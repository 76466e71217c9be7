using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// Shows the machine's free spins background ("free_spins_bg" in the slot scene) while free
    /// spins run: it appears when free spins begin and goes when they end.
    /// </summary>
    public class AdditionalFreeSpinsBgComponent : SlotComponent
    {
        protected ContainerNode _scene;
        protected GameComponent _bg;

        public override void Initialize()
        {
            base.Initialize();
            _scene = MachineEnvironment.SlotScene;
            _bg = _scene.BfSearch(DefaultSoundIds.FreeSpinsBackgroundId);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.BeginFreeSpins.Entering += ShowFreeSpinsBg;
            GameStateMachine.EndOfFreeSpins.Exited += HideFreeSpinsBg;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.BeginFreeSpins.Entering -= ShowFreeSpinsBg;
                GameStateMachine.EndOfFreeSpins.Exited -= HideFreeSpinsBg;
            }

            base.Unsubscribe();
        }

        protected virtual void ShowFreeSpinsBg()
        {
            _bg.Visible = true;
        }

        protected virtual void HideFreeSpinsBg()
        {
            _bg.Visible = false;
        }
    }
}
