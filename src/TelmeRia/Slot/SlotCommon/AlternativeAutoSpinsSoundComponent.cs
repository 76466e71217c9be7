using Monosyne.Events;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;
using TelmeRia.Shared.Slot.Events;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// The free spins music of AlternativeFreeSpinsBgSoundComponent with auto spins music of their
    /// own (the sounds scene's node autoSpinSoundName). Both stop while a bonus runs, whether the
    /// game state machine goes into its Bonus state or a bonus game is opened, and the one that
    /// was playing starts again when the bonus is over, or when a machine asks for the auto spins
    /// music back (AutoSpinEvents.PlaySound).
    /// </summary>
    public class AlternativeAutoSpinsSoundComponent : AlternativeFreeSpinsBgSoundComponent,
        IListener<SlotEvents.OnBonus>, IListener<SlotEvents.BonusFinished>,
        IListener<Events.AutoSpinEvents.PlaySound>
    {
        private readonly string _autoSpinSoundName;
        private AbstractNode _autoSpinSound;

        public AlternativeAutoSpinsSoundComponent(string freeSpinSoundName, string autoSpinSoundName)
            : base(freeSpinSoundName)
        {
            _autoSpinSoundName = autoSpinSoundName;
        }

        public override void Initialize()
        {
            base.Initialize();
            _autoSpinSound = MachineEnvironment.SoundsScene.BfSearch<AbstractNode>(_autoSpinSoundName);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.StopToBonus.Triggered += OnStopToBonusTriggered;
            GameStateMachine.Bonus.Exited += OnBonusExited;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.StopToBonus.Triggered -= OnStopToBonusTriggered;
                GameStateMachine.Bonus.Exited -= OnBonusExited;
            }

            base.Unsubscribe();
        }

        protected override void PlayAutoSpinSound()
        {
            _autoSpinSound?.PostStateMachineEvent(_playSoundState);
        }

        protected override void StopAutoSpinSound()
        {
            _autoSpinSound?.PostStateMachineEvent(_stopSoundState);
        }

        public virtual void Handle(SlotEvents.OnBonus message)
        {
            PauseMusic();
        }

        public virtual void Handle(SlotEvents.BonusFinished message)
        {
            ResumeMusic();
        }

        public virtual void Handle(Events.AutoSpinEvents.PlaySound message)
        {
            ResumeMusic();
        }

        protected void OnStopToBonusTriggered(Event e)
        {
            PauseMusic();
        }

        protected void OnBonusExited()
        {
            ResumeMusic();
        }

        private void PauseMusic()
        {
            if (_currentSlot.SlotStateListener.IsFreeSpins)
                StopFreeSpinsBgSound();
            else if (IsAutoSpins)
                StopAutoSpinSound();
        }

        private void ResumeMusic()
        {
            if (_currentSlot.SlotStateListener.IsFreeSpins)
                PlayFreeSpinsBgSound();
            else if (IsAutoSpins)
                PlayAutoSpinSound();
        }
    }
}
