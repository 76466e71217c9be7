/*
 * Locks slot 0 or slot 1 through the lock controller when icon 16 appears in the top row of reel 0
 * or reel 5. The check runs when the game initializes and on each request, and the slot is
 * unlocked otherwise and when the feature ends. The controller is built in Initialize from the
 * scene node named by the constructor argument.
 */
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot214.Moving;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot214.Features
{
    internal class Slot214LockComponent : ListenerSlotComponent, IListener<End>
    {
        private readonly string _sceneId;
        private Slot214LockContrloller _locker;

        public Slot214LockComponent(string sceneId = "slot_locker")
        {
            _sceneId = sceneId;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.ParamedEntered += OnInitGame;
            GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequest;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntered -= OnInitGame;
                GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequest;
            }

            base.Unsubscribe();
        }

        public override void Initialize()
        {
            base.Initialize();

            _locker = new Slot214LockContrloller(MachineEnvironment.SlotScene, _sceneId);
        }

        private void OnInitGame(Core.ReelNetAPI.SpinResponse current, Core.ReelNetAPI.SpinResponse previous)
        {
            LockSlot(current);
        }

        private void OnMakeRequest(Core.ReelNetAPI.SpinResponse current, Core.ReelNetAPI.SpinResponse previous)
        {
            LockSlot(current);
        }

        private void LockSlot(Core.ReelNetAPI.SpinResponse response)
        {
            // Reel 0 is checked first, so if both reels show icon 16, only slot 0 is locked.
            if (response.ViewReels[0][0] == 16)
            {
                _locker.LockSlot(0);
                return;
            }

            // This check expects the view to have at least six reels.
            if (response.ViewReels[5][0] == 16)
            {
                _locker.LockSlot(1);
                return;
            }

            // Neither reel shows the icon, so any earlier lock is released.
            _locker.UnlockSlot();
        }

        public void Handle(End message)
        {
            _locker.UnlockSlot();
        }
    }
}
