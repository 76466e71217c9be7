/*
 * Wraps a single node found by id. It switches that node between numbered lock states and its
 * "default" state by posting events.
 */
using TelmeRia.Slot.SlotCommon.Slot153;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot214.Moving
{
    class Slot214LockContrloller
    {
        private readonly GameComponent _locker;

        public Slot214LockContrloller(GameComponent scene, string lockerId)
        {
            _locker = scene.FindById(lockerId);    
        }

        public void LockSlot(int id)
        {
            // An id of 2 posts "lock_2".
            _locker.PostStateMachineEvent(string.Format("lock_{0}", id));
        }

        public void UnlockSlot()
        {
            _locker.PostStateMachineEvent("default");
        }
    }
}
