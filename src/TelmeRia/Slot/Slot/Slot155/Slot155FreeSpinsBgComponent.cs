/*
 * Switches reel_bg_0 between its 'fs' and 'default' states. On entering the scatter state, it
 * shows the free-spins look when the response has free spins and hides it otherwise. It also hides
 * it when free spins end. The handlers attached in Initialize are detached in Unsubscribe.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot155
{
    internal class Slot155FreeSpinsBgComponent : SlotComponent
    {
        private GameComponent _bg;

        public override void Initialize()
        {
            base.Initialize();
            _bg = MachineEnvironment.SlotScene.BfSearch<GameComponent>("reel_bg_0");
            GameStateMachine.Scatter.ParamedEntered += ScatterOnParamedEntered;
            GameStateMachine.EndOfFreeSpins.Entered += HideFreeSpinsBg;
        }

        protected virtual void ScatterOnParamedEntered(SpinResponse current, SpinResponse previous)
        {
            // A null current response leaves the background unchanged.
            if (current != null)
            {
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

        protected virtual void ShowFreeSpinsBg()
        {
            _bg.PostStateMachineEvent("fs");
        }

        protected virtual void HideFreeSpinsBg()
        {
            _bg.PostStateMachineEvent("default");
        }

        public override void Unsubscribe()
        {
            // Skips detaching when there is no state machine to detach from.
            if (GameStateMachine != null)
            {
                GameStateMachine.Scatter.ParamedEntered -= ScatterOnParamedEntered;
                GameStateMachine.EndOfFreeSpins.Entered -= HideFreeSpinsBg;
            }

            base.Unsubscribe();
        }
    }
}
