/*
 * Drives the state machine of a balloon control node, but only in free-spin modes accepted by
 * Slot148Helper.IsMultipliersFreeSpins. Start and Recovery snap it to a position_N state and
 * remember N. Each time a free spin is exited, it moves to move_to_position_N whenever the current
 * count differs from the remembered one. End resets it to default. The node is looked up when the
 * game scene loads, so the handlers depend on that having happened.
 */
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot141.Reels;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot148.Reels
{
    // ReSharper disable once UnusedType.Global
    internal class Slot148BaloonComponent:ListenerSlotComponent,IListener<Start>,IListener<Recovery>,IListener<End>
    {
        private const string Balloon = "balloon";

        private ControlNode _balloon;
        /// <summary>
        /// Count set by Start or Recovery and reset to 0 at End; moves do not update it.
        /// </summary>
        private int _startPosition;


        public override void OnGameSceneLoaded(GameComponent scene)
        {
            base.OnGameSceneLoaded(scene);

            _balloon = scene.FindById<ControlNode>(Balloon);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // The handler is added here and removed in Unsubscribe, which skips removal when no
            // state machine is present.
            GameStateMachine.FreeSpin.ParamedExited += OnFreeSpinParamedExited;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.FreeSpin.ParamedExited -= OnFreeSpinParamedExited;
            }
            base.Unsubscribe();
        }

        private void OnFreeSpinParamedExited(SpinResponse current, SpinResponse previous)
        {
            // Example: after a Start with 10 total spins, an exit with CurrentFreeSpins 9 posts
            // move_to_position_9, while an exit at 10 posts nothing.
            if (!Slot148Helper.IsMultipliersFreeSpins(current.freeSpinModeId) || current.CurrentFreeSpins == _startPosition)
            {
                return;
            }

            MoveInPosition(current.CurrentFreeSpins);
        }

        public void Handle(Start e)
        {
            if (!Slot148Helper.IsMultipliersFreeSpins(e.FreeSpinModeId))
            {
                return;
            }

            // Start positions by the total count, while Recovery below uses the current count.
            SetInPosition(e.TotalFreeSpins);
        }

        public void Handle(Recovery e)
        {
            if (!Slot148Helper.IsMultipliersFreeSpins(e.FreeSpinModeId))
            {
                return;
            }

            SetInPosition(e.CurrentFreeSpins);
        }

        public void Handle(End e)
        {
            if (!Slot148Helper.IsMultipliersFreeSpins(e.FreeSpinModeId))
            {
                return;
            }

            _startPosition = 0;
            _balloon.PostStateMachineEvent("default");
        }

        private void SetInPosition(int position)
        {
            _startPosition = position;
            _balloon.PostStateMachineEvent($"position_{position}");
        }

        private void MoveInPosition(int position)
        {
            _balloon.PostStateMachineEvent($"move_to_position_{position}");
        }
    }
}
