using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events.ExtraWinEvents;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.ExtraWinsComponents
{
    /// <summary>
    /// The game state machine form of FreeDoubleXpComponent: sends FreeDoubleXP when the state
    /// machine stops on a spin whose win type is a free-XP big win.
    /// </summary>
    public class FreeDoubleXpStmComponent : SlotComponent
    {
        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.Stop.ParamedEntered += OnStop;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
                GameStateMachine.Stop.ParamedEntered -= OnStop;

            base.Unsubscribe();
        }

        private void OnStop(SpinResponse current, SpinResponse previous)
        {
            if (!current.WinType.IsFreeXpBigWin())
                return;

            var awaiter = new Awaiter();
            awaiter.AddRef();
            MachineEnvironment.EventAggregator.SendMessage(new FreeDoubleXP(awaiter));
        }
    }
}
