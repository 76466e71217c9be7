/*
 * Restores the slot's spin mode after a bonus game. Once the base resume finishes, it records
 * whether free spins remain and whether auto spins were on, then republishes that state. Free
 * spins take priority over auto spins, and if neither applies nothing more is sent. The
 * alternative background sound component is optional, and its calls are skipped when none is
 * given.
 */
using TelmeRia.Slot.SlotCommon;
using Slots.Common;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Events;
using AutoSpinEvents = TelmeRia.Slot.Events.AutoSpinEvents;

namespace TelmeRia.Slot.Slot.Slot54
{
    internal class Slot54StartBonusComponent : Components.StartBonusComponent
    {
        private readonly AlternativeFreeSpinsBgSoundComponent _altFreeSpinsBgSoundComponent;

        private GraphicsSlotGame _currentSlot;
        private bool _isFreeSpins;
        private bool _isAutoSpins;
        
        public Slot54StartBonusComponent(AlternativeFreeSpinsBgSoundComponent altFreeSpinsBgSoundComponent = null) : base(true)
        {
            _altFreeSpinsBgSoundComponent = altFreeSpinsBgSoundComponent;
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _currentSlot = context.GameScene as GraphicsSlotGame;
        }

        protected override void ResumeSlot(bool bonusGameCompleted)
        {
            base.ResumeSlot(bonusGameCompleted);

            // CheckSlotState must run first, because SetSlotState only reads the two flags it
            // fills.
            CheckSlotState();
            SetSlotState();
        }

        protected void CheckSlotState()
        {
            _isFreeSpins = SpinResult.freeSpins > 0;
            _isAutoSpins = _currentSlot.SlotStateListener.IsAutoSpins; 
        }

        protected void SetSlotState()
        {
            // Free spins are resumed through a Recovery message that carries the remaining and
            // total counts, the amount, the mode id and the multiplier. The sound for that mode is
            // then started.
            if (_isFreeSpins)
            {
                ((IEventPublisher)MachineEnvironment.EventAggregator).SendMessage(new Recovery(SpinResult.freeSpins, SpinResult.totalFreeSpins, SpinResult.freeSpinsAmount, SpinResult.freeSpinModeId, SpinResult.increasingFreeSpinMultiplier));
                _altFreeSpinsBgSoundComponent?.StartFreeSpinsSound(SpinResult.freeSpinModeId);
            }
            else if(_isAutoSpins)
            {
                ((IEventPublisher)MachineEnvironment.EventAggregator).SendMessage<AutoSpinEvents.PlaySound>();
                // For auto spins the sound is started without a mode id.
                _altFreeSpinsBgSoundComponent?.StartFreeSpinsSound();
            }
        }
    }
}
