/*
 * Drives the scene side of the respin and free-spins flow. The constructor resolves the respin
 * panel, slot zones, lock overlay, footer counter and sound nodes once. The methods then either
 * play sounds directly or return interval actions for the caller to run. Work that must happen in
 * order inside a sequence, such as setting counter text or switching engines, is wrapped in
 * FuncIntervalAction. UpdateMoreToUnlockCounterAsync instead starts its action itself through an
 * ActionLauncher driven by the game frame pulse. ActivateEnginesByZone pairs reel mappings and
 * engines by index, so the engine list must be at least as long as the mapping list and in the
 * same order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.SlotCommon.Slot189;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;
using Slots.Common.Utils.Machines;
using AbstractIntervalAction = Monosyne.Actions.Interval.AbstractIntervalAction;
using FuncIntervalAction = Monosyne.Actions.FuncIntervalAction;
using DelayAction = Monosyne.Actions.Interval.DelayAction;

namespace TelmeRia.Slot.Slot.Slot189
{
    internal class Slot189SlotSwitcher
    {
        private readonly AbstractNode _respinPanel;
        private readonly AbstractNode _fsStartAnimation;
        /// <summary>
        /// Zone open and close transitions, keyed anim_show_N and anim_hide_N.
        /// </summary>
        private readonly AbstractNode _slotTransition;
        /// <summary>
        /// Lock overlay, keyed locked_N, unlocked_N, update_N and hide.
        /// </summary>
        private readonly AbstractNode _sloLocking;
        private readonly BitmapTextNode _moreToUnlockText;
        private readonly SoundPlayerNode _respinBoxTextChangeSound;
        private readonly SoundPlayerNode _respinBoxExitSound;
        private readonly SoundPlayerNode _respinBoxEnterSound;
        private readonly SoundPlayerNode _respinStartSound;
        private readonly SoundPlayerNode _respinsWinSound;
        private readonly Slot189Config _slotConfig;

        private readonly AbstractNode _regularSlot;
        private readonly AbstractNode _respinSlot;
        private readonly AbstractNode _freeSpinsCounter;
        private readonly IReadOnlyList<ReelEngine> _reelEngines;
        private readonly IReadOnlyList<Slot189ReelMapping> _reelMappings;
        private readonly ActionLauncher _actionLauncher;

        /// <summary>
        /// Prefix for respin slot animation names, e.g. zone2.
        /// </summary>
        private const string Zone = "zone";

        /// <summary>
        /// The cast requires a MultiEngineMachineEnvironment, and ToList throws
        /// InvalidCastException if any mapping is not a Slot189ReelMapping.
        /// </summary>
        public Slot189SlotSwitcher(Slot189Config slotConfig, MachineEnvironment machineEnvironment)
        {
            _slotConfig = slotConfig;
            var slotScene = machineEnvironment.SlotScene;
            _respinPanel = slotScene.FindById<AbstractNode>("respin_panel");
            _fsStartAnimation = slotScene.FindById<AbstractNode>("fs_moonfall_transition");
            _slotTransition = slotScene.FindById<AbstractNode>("slot_zone_anim");
            _sloLocking = slotScene.FindById<AbstractNode>("slot_zone_lock_anim");
            _regularSlot = slotScene.FindById<AbstractNode>("regular_slot");
            _respinSlot = slotScene.FindById<AbstractNode>("respin_slot");
            _freeSpinsCounter = machineEnvironment.Footer.SlotFooter.RootComponent.FindById<AbstractNode>("indicator");
            _moreToUnlockText = slotScene.FindById<BitmapTextNode>("pearl_counter_txt");

            var soundScene = machineEnvironment.SoundsScene;
            _respinBoxTextChangeSound = soundScene.FindById<AbstractNode>("respin_box_text_change").GetSound();
            _respinBoxExitSound = soundScene.FindById<AbstractNode>("respin_box_exit").GetSound();
            _respinBoxEnterSound = soundScene.FindById<AbstractNode>("respin_box_enter").GetSound();
            _respinStartSound = soundScene.FindById<AbstractNode>("jackpot_win_sound").GetSound();
            _respinsWinSound = soundScene.FindById<AbstractNode>("icon_special_moon_win").GetSound();

            var multiMachineEnvironment = (MultiEngineMachineEnvironment)machineEnvironment;
            _reelEngines = multiMachineEnvironment.MultiReelEngines.ReelEngines;
            _reelMappings = multiMachineEnvironment.ReelMappings.Cast<Slot189ReelMapping>().ToList();

            // Lets UpdateMoreToUnlockCounterAsync run its action apart from any sequence the
            // caller builds.
            _actionLauncher = new ActionLauncher(machineEnvironment.Game.FramePulse);
        }

        /// <summary>
        /// The event argument is not read. The null-conditional calls skip both posts when the
        /// transition node was not found.
        /// </summary>
        public void StartFreeSpinsAnimation(Monosyne.Events.Event e)
        {
            _fsStartAnimation?.PostStateMachineEvent("default");
            _fsStartAnimation?.PostStateMachineEvent("show");
        }

        /// <summary>
        /// The counter text is set before the panel animation starts. recovery picks
        /// respin_recovery instead of respin.
        /// </summary>
        public virtual AbstractIntervalAction GetShowRespinCounterAnimation(int count, bool recovery)
        {
            var setTextAction = new FuncIntervalAction(() => UpdateRespinCounter(count));
            return new SeriesAction(setTextAction,
                _respinPanel.GetAnimation(recovery ? "respin_recovery" : "respin"));
        }

        /// <summary>
        /// Sets the text with no panel animation, then waits the configured counter delay.
        /// </summary>
        public AbstractIntervalAction GetInitRespinCounterAnimation(int count)
        {
            var setTextAction = new FuncIntervalAction(() => UpdateRespinCounter(count));
            return new SeriesAction(setTextAction,
                new DelayAction(_slotConfig.Respins.RespinCounterUpdateDelay));
        }

        /// <summary>
        /// Sets the text, plays respin_update, then waits the configured delay, in that order.
        /// </summary>
        public virtual AbstractIntervalAction GetUpdateRespinCounterAnimation(int count)
        {
            var setTextAction = new FuncIntervalAction(() => UpdateRespinCounter(count));
            return new SeriesAction(setTextAction, _respinPanel.GetAnimation("respin_update"),
                new DelayAction(_slotConfig.Respins.RespinCounterUpdateDelay));
        }

        /// <summary>
        /// Zone 0 shows the regular slot and hides the respin slot at the same time. Any other zone
        /// plays zoneN on the respin slot first and then hides the regular slot. For example,
        /// zoneId 2 runs zone2, then regular hide.
        /// </summary>
        public AbstractIntervalAction GetShowSlotZoneAnimation(int zoneId)
        {
            if (zoneId == 0)
            {
                return new ParallelInterval(_regularSlot.GetAnimation("show"),
                    _respinSlot.GetAnimation("hide"));
            }

            return new SequenceInterval(_respinSlot.GetAnimation($"{Zone}{zoneId}"),
                _regularSlot.GetAnimation("hide"));
        }

        /// <summary>
        /// Unlike GetShowSlotZoneAnimation, leaves the regular slot as it is.
        /// </summary>
        public AbstractIntervalAction GetChangeSlotZoneAnimation(int zoneId)
        {
            return _respinSlot.GetAnimation($"{Zone}{zoneId}");
        }

        public AbstractIntervalAction GetShowZoneOpenAnimation(int zoneId)
        {
            // Builds names like anim_show_3.
            var animationSlug = $"{"anim"}_{"show"}_{zoneId}";
            return _slotTransition.GetAnimation(animationSlug);
        }

        public AbstractIntervalAction GetHideZoneOpenAnimation(int zoneId)
        {
            var animationSlug = $"{"anim"}_{"hide"}_{zoneId}";
            return _slotTransition.GetAnimation(animationSlug);
        }

        public AbstractIntervalAction GetZoneLockAnimation(int zoneId)
        {
            // Builds names like locked_2. The unlock counterpart below uses unlocked_N.
            var animationSlug = $"{"locked"}_{zoneId}";
            return _sloLocking.GetAnimation(animationSlug);
        }

        public AbstractIntervalAction GetZoneUnlockAnimation(int zoneId)
        {
            var animationSlug = $"{"unlocked"}_{zoneId}";
            return _sloLocking.GetAnimation(animationSlug);
        }

        public AbstractIntervalAction GetDimmingHideAnimation()
        {
            var animationSlug = "hide";
            return _sloLocking.GetAnimation(animationSlug);
        }

        /// <summary>
        /// Plays completed, then returns the panel to default.
        /// </summary>
        public virtual AbstractIntervalAction GetRespinCompleteAnimation()
        {
            var animationSlug = $"{"completed"}";
            var animationSlug2 = $"{"default"}";
            return new SeriesAction(_respinPanel.GetAnimation(animationSlug), _respinPanel.GetAnimation(animationSlug2));
        }

        /// <summary>
        /// Looks the text node up on every call instead of caching it.
        /// </summary>
        public void UpdateRespinCounter(int count)
        {
            _respinPanel.FindById<BitmapTextNode>("respin_txt").TextRenderer.Text = count.ToString();
        }

        /// <summary>
        /// The digit count animation gets the same duration as update_N, so the two finish
        /// together. The returned task is the launcher's task for the combined action.
        /// </summary>
        public Task UpdateMoreToUnlockCounterAsync(int count, int zoneId)
        {
            var zoneAnimation = _sloLocking.GetAnimation("update_" + zoneId);
            var counterAnimation = _moreToUnlockText.GetAnimateTextLabelDigitAction(count, zoneAnimation.DurationInMilliseconds, false);

            return _actionLauncher.StartActionAsync(new ParallelInterval(zoneAnimation, counterAnimation));

        }

        /// <summary>
        /// Sets the text at once, with no animation.
        /// </summary>
        public void UpdateMoreToUnlockCounter(int count)
        {
            _moreToUnlockText.TextRenderer.Text = count.ToString();
        }

        /// <summary>
        /// Plays the box-enter and start sounds together.
        /// </summary>
        public void PlayRespinStartSound()
        {
            _respinBoxEnterSound.ToSoundWrapper().PlaySound();
            _respinStartSound.ToSoundWrapper().PlaySound();
        }

        public void PlayRespinEndSound()
        {
            _respinBoxExitSound.ToSoundWrapper().PlaySound();
        }

        public void PlayUpdateRespinCounterSound()
        {
            _respinBoxTextChangeSound.ToSoundWrapper().PlaySound();
        }

        /// <summary>
        /// Returns an action instead of playing now, so the caller can place the sound in a
        /// sequence.
        /// </summary>
        public AbstractIntervalAction GetPlayRespinFinalSoundAnimation()
        {
            return _respinsWinSound.ToSoundWrapper().GetPlaySoundAnimation();
        }

        /// <summary>
        /// Zone 0 mappings are active only in zone 0, and every other mapping turns on once zoneId
        /// reaches its zone id. With Slot189SlotParams' mappings, zone 1 enables five respin rows,
        /// zone 2 six and zone 3 all seven, and the regular engine is off in each.
        /// </summary>
        private void ActivateEnginesByZone(int zoneId)
        {
            for (int i = 0; i < _reelMappings.Count; i++)
            {
                if (_reelMappings[i].ZoneId == 0)
                    _reelEngines[i].Active = (zoneId == 0);
                else
                    _reelEngines[i].Active = zoneId >= _reelMappings[i].ZoneId;
            }
        }

        /// <summary>
        /// Defers activation until the action runs, not when it is built.
        /// </summary>
        public AbstractIntervalAction GetActivateEnginesByZoneAnimation(int zoneId)
        {
            return new FuncIntervalAction(() => ActivateEnginesByZone(zoneId));
        }

        /// <summary>
        /// Always posts empty first, so hiding leaves the counter empty and showing moves it from
        /// empty to freespins.
        /// </summary>
        public void SetFreeSpinsCounterVisible(bool isVisible)
        {
            _freeSpinsCounter.PostStateMachineEvent("empty");
            if (isVisible)
                _freeSpinsCounter.PostStateMachineEvent("freespins");
        }

        public AbstractIntervalAction GetFreeSpinsCounterVisibleAnimation(bool isVisible)
        {
            return new FuncIntervalAction(() => SetFreeSpinsCounterVisible(isVisible));
        }
    }
}
