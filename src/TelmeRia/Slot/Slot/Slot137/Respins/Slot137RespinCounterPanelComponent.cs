/*
 * Adds an update sound, a post-update delay and ready-made actions to the base respin counter
 * panel. The sound is looked up in Initialize, so Initialize must run before any call that plays
 * it. The two GetManualUpdateAction overloads nest. The sound-aware one runs the other together
 * with an optional sound and then waits the configured delay. The other runs the panel's update
 * animation together with the base update. Recovery and completion actions fall back to
 * zero-length actions when Panel is null.
 */
using TelmeRia.Shared;
using TelmeRia.Slot.RespinsSlot;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils.Machines;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot137.Respins
{
    /// <summary>
    /// Компонент управления счетчиком возможных респинов
    /// </summary>
    public class Slot137RespinCounterPanelComponent
        : RespinCounterPanelComponent<ISlot137RespinCounterNameConvention>, ISlot137RespinCounterPanel
    {
        /// <summary>
        /// Length of the empty action appended after each sound-aware update action.
        /// </summary>
        private readonly int _counterUpdateDelay;
        
        private SoundPlayerNode _updateSound;

        public Slot137RespinCounterPanelComponent(ISlot137RespinCounterNameConvention nameConvention, int updateDelay)
            : base(nameConvention)
        {
            _counterUpdateDelay = updateDelay;
        }

        public override void Initialize()
        {
            base.Initialize();
            // Looked up after base.Initialize, using the name convention's sound node name.
            _updateSound = FindUpdateSound();
        }

        protected virtual SoundPlayerNode FindUpdateSound()
        {
            return MachineEnvironment.SlotScene.FindById<AbstractNode>(NameConvention.PanelUpdateSoundName).GetSound();
        }

        /// <summary>
        /// Plays the sound immediately, then updates the counter without waiting.
        /// </summary>
        public void ManualUpdate(int respinCount, bool playSound)
        {
            if (playSound)
                Utils.PlaySound(_updateSound);
            base.ManualUpdate(respinCount);
        }

        public AbstractIntervalAction GetRecoveryAction()
        {
            return Panel?.PostStateMachineEventAndWait(NameConvention.PanelRecoveryState) ??
                   new EmptyIntervalAction(0f);
        }
        
        public virtual AbstractIntervalAction GetCompleteAction()
        {
            // Completion first plays the completed state, or a zero-length wait when there is no
            // panel, and then hides the panel.
            return new SeriesAction(
                Panel?.PostStateMachineEventAndWait(NameConvention.PanelCompletedState) ?? new EmptyIntervalAction(0f),
                GetHideAction()
            );
        }

        public virtual AbstractIntervalAction GetManualUpdateAction(int respinCount, bool playSound)
        {
            // Without sound, a zero-length action takes its place so the parallel step keeps the
            // same shape.
            AbstractIntervalAction sound = playSound ? Utils.GetPlaySoundAnimation(_updateSound) : new EmptyIntervalAction(0f);

            // The update and the sound run in parallel, so this step lasts as long as the longer
            // of the two; the delay follows.
            return new SequenceInterval(
                new ParallelInterval(GetManualUpdateAction(respinCount), sound),
                new EmptyIntervalAction(_counterUpdateDelay)
            );
        }

        public override AbstractIntervalAction GetManualUpdateAction(int respinsCount)
        {
            // Unlike the recovery and completion actions, this one uses Panel without a null
            // check.
            return new ParallelInterval(
                Panel.GetAnimation(NameConvention.PanelUpdateState),
                base.GetManualUpdateAction(respinsCount)
            );
        }
    }
}
