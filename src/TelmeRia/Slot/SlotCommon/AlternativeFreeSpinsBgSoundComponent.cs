using System.Linq;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.AutoSpinEvents;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;

namespace TelmeRia.Slot.SlotCommon
{
    /// <summary>
    /// Plays the sounds of the sounds scene named at construction as the background of free spins
    /// instead of the usual one, and the same music through auto spins. Free spins start when the
    /// game state machine enters BeginFreeSpins or FreeSpinRecovery and end with EndOfFreeSpins;
    /// auto spins with the auto-spin Start and End events.
    /// </summary>
    public class AlternativeFreeSpinsBgSoundComponent : ListenerSlotComponent, IListener<Start>, IListener<End>
    {
        protected readonly string _playSoundState = DefaultSlotStates.Play;
        protected readonly string _stopSoundState = DefaultSlotStates.Stop;
        private readonly string[] _freeSpinSoundNames;
        private IGameStateMachine<SpinResponse> _stateMachine;
        private bool _isFreeSpins;

        protected AbstractNode[] _freeSpinSounds;
        protected GraphicsSlotGame _currentSlot;

        protected bool IsAutoSpins { get; private set; }

        public AlternativeFreeSpinsBgSoundComponent(params string[] freeSpinSoundNames)
        {
            _freeSpinSoundNames = freeSpinSoundNames;
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _currentSlot = context.GameScene as GraphicsSlotGame;
        }

        public override void Initialize()
        {
            base.Initialize();
            _freeSpinSounds = _freeSpinSoundNames
                .Select(name => MachineEnvironment.SoundsScene.BfSearch<AbstractNode>(name))
                .ToArray();
            _stateMachine = GetStateMachineInternal();
        }

        protected virtual IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            return GameStateMachine;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _stateMachine.BeginFreeSpins.ParamedEntered += OnFreeSpinsEntered;
            _stateMachine.FreeSpinRecovery.ParamedEntered += OnFreeSpinsEntered;
            _stateMachine.EndOfFreeSpins.ParamedEntered += OnEndOfFreeSpinsEntered;
        }

        public override void Unsubscribe()
        {
            if (_stateMachine != null)
            {
                _stateMachine.BeginFreeSpins.ParamedEntered -= OnFreeSpinsEntered;
                _stateMachine.FreeSpinRecovery.ParamedEntered -= OnFreeSpinsEntered;
                _stateMachine.EndOfFreeSpins.ParamedEntered -= OnEndOfFreeSpinsEntered;
            }

            base.Unsubscribe();
        }

        private void OnFreeSpinsEntered(SpinResponse current, SpinResponse previous)
        {
            OnStartFreeSpins(current);
        }

        private void OnEndOfFreeSpinsEntered(SpinResponse current, SpinResponse previous)
        {
            OnStopFreeSpins(current);
        }

        /// <summary>
        /// The free spins music takes the place of the auto spins one.
        /// </summary>
        protected virtual void OnStartFreeSpins(SpinResponse spinResponse)
        {
            _isFreeSpins = true;
            StopAutoSpinSound();
            StartFreeSpinsSound(spinResponse.freeSpinModeId);
        }

        /// <summary>
        /// Auto spins that go on after free spins get their music back.
        /// </summary>
        protected virtual void OnStopFreeSpins(SpinResponse spinResponse)
        {
            _isFreeSpins = false;
            StopFreeSpinsBgSound();
            if (IsAutoSpins)
            {
                PlayAutoSpinSound();
            }
        }

        public virtual void Handle(Start message)
        {
            IsAutoSpins = true;
            if (!_isFreeSpins)
            {
                PlayAutoSpinSound();
            }
        }

        public virtual void Handle(End message)
        {
            IsAutoSpins = false;
            if (!_isFreeSpins)
            {
                StopAutoSpinSound();
            }
        }

        public void StartFreeSpinsSound()
        {
            StartFreeSpinsSound(0);
        }

        /// <summary>
        /// Starts the music over from its beginning; the mode does not choose a sound here.
        /// </summary>
        public virtual void StartFreeSpinsSound(int freeSpinModeId)
        {
            StopFreeSpinsBgSound();
            PlayFreeSpinsBgSound();
        }

        public virtual void PlayFreeSpinsBgSound()
        {
            for (var i = 0; i < _freeSpinSounds.Length; i++)
            {
                PlaySound(_playSoundState, i);
            }
        }

        protected virtual void StopFreeSpinsBgSound()
        {
            for (var i = 0; i < _freeSpinSounds.Length; i++)
            {
                PlaySound(_stopSoundState, i);
            }
        }

        protected virtual void PlaySound(string soundState, int soundIndex)
        {
            _freeSpinSounds[soundIndex]?.PostStateMachineEvent(soundState);
        }

        protected virtual void PlayAutoSpinSound()
        {
            PlayFreeSpinsBgSound();
        }

        protected virtual void StopAutoSpinSound()
        {
            StopFreeSpinsBgSound();
        }
    }
}
