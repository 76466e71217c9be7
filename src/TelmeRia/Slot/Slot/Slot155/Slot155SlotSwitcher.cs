/*
 * Switches the scene between the regular slot and the respin slot, and drives the respin counter
 * panel, the cover, the jackpot panel and the respin music. Most methods return actions
 * (SeriesAction steps run one after another, ParallelInterval steps run together) that do nothing
 * until the caller runs them. InitCover, StartRespinStepAnimation, UpdateRespinCounter and
 * EnableRespinEngine act at once. All methods share the scene components found by id in the
 * constructor, the icon model and the reel engine list. The cover is brought back by InitCover and
 * is hidden and deinitialized again at the end of the hide-respin sequence.
 */
namespace TelmeRia.Slot.Slot.Slot155
{
    using System.Collections.ObjectModel;
    using TelmeRia.Slot.Actions;
    using TelmeRia.Slot.Slot.Slot137;
    using ReelsEngine;
    using ReelsEngine.V2ToV3Migration;
    using Core;
    using Monosyne;
    using Monosyne.Actions;
    using Monosyne.Actions.Interval;
    using Monosyne.Components;
    using Monosyne.Ext;

    /// <summary>
    /// Holds no game state of its own; every effect goes through scene components, the icon model
    /// or the reel engines passed in.
    /// </summary>
    internal class Slot155SlotSwitcher
    {
        /// <summary>
        /// Animation item ids of the cover: the link animation plays when the cover starts, the
        /// feature animation when it transforms.
        /// </summary>
        private const string CoverFeatureAnimItemId = "cover_feature";
        private const string CoverLinkAnimItemId = "cover_link";

        private readonly GameComponent _regularSlot;
        private readonly GameComponent _respinSlot;
        private readonly GameComponent _respinPanel;
        private readonly GameComponent _jackpotPanel;
        private readonly GameComponent _coverFadeOutSound;
        private readonly GameComponent _reSpinBgMusic;
        private readonly GameComponent _cover;
        private readonly IIconModel _iconModel;
        /// <summary>
        /// Indexed by engine index; EnableRespinEngine relies on indices 0 and 4 being the
        /// always-active engines.
        /// </summary>
        private readonly ReadOnlyCollection<ReelEngine> _reelEngines;
        /// <summary>
        /// Only RespinCounterUpdateDelay is read from this config, as the pause after the init and
        /// update counter animations.
        /// </summary>
        private readonly Slot137Config _slotConfig;

        public Slot155SlotSwitcher(
            ReadOnlyCollection<ReelEngine> reelEngines, Slot137Config slotConfig,
            GameComponent slotScene, GameComponent soundScene, IIconModel iconModel)
        {
            _iconModel = iconModel;
            _reelEngines = reelEngines;
            _slotConfig = slotConfig;
            // The regular and respin slots are separate components of the same slot scene, so
            // switching is done by their show, hide and default animations.
            _regularSlot = slotScene.FindById("slot_0");
            _respinSlot = slotScene.FindById("slot_1");
            _cover = slotScene.FindById("cover");
            // The cover starts hidden and deinitialized; InitCover brings it back, and hiding the
            // respin slot hides and deinitializes it again.
            _cover.Hidden = true;
            _cover.Deinitialize();
            _respinPanel = slotScene.FindById("respin_panel");
            _jackpotPanel = slotScene.FindById("jackpot");
            _coverFadeOutSound = slotScene.FindById("cover_back_snd");
            // Found in the sound scene rather than the slot scene; it is driven only by state
            // machine events "sound" and "stop_sound".
            _reSpinBgMusic = soundScene.FindById("respins_bg");
        }

        /// <summary>
        /// 	Анимации панельки респинов
        /// </summary>
        public AbstractIntervalAction GetShowRespinCounterAnimation(int count, bool recovery)
        {
            // The music event is posted only on recovery; in the normal flow "sound" is posted by
            // GetStartCoverAnimation instead.
            return new SeriesAction(new AbstractIntervalAction[]
                                    {
                                        new FuncIntervalAction(() =>
                                                               {
                                                                   if (recovery)
                                                                   {
                                                                       _reSpinBgMusic.PostStateMachineEvent("sound");
                                                                   }
                                                               }, true),
                                        new FuncIntervalAction(() =>
                                                               {
                                                                   // The count is written before the panel's "static"
                                                                   // animation plays, so the panel shows the right
                                                                   // value.
                                                                   UpdateRespinCounter(count);
                                                               }, true),
                                        _respinPanel.GetAnimation("static")
                                    });
        }

        /// <summary>
        /// Sets the counter text without the recycle animation, then waits for
        /// RespinCounterUpdateDelay.
        /// </summary>
        public AbstractIntervalAction GetInitRespinCounterAnimation(int count)
        {
            return new SeriesAction(new AbstractIntervalAction[]
                                    {
                                        new FuncIntervalAction(() =>
                                                               {
                                                                   UpdateRespinCounter(count);
                                                               }, true),
                                        new DelayAction(_slotConfig.RespinCounterUpdateDelay)
                                    });
        }

        /// <summary>
        /// The text is set before "recycle" plays, so the animation shows the new count.
        /// </summary>
        public AbstractIntervalAction GetUpdateRespinCounterAnimation(int count)
        {
            return new SeriesAction(new AbstractIntervalAction[]
                                    {
                                        new FuncIntervalAction(() =>
                                                               {
                                                                   UpdateRespinCounter(count);
                                                               }, true),
                                        _respinPanel.GetAnimation("recycle"),
                                        new DelayAction(_slotConfig.RespinCounterUpdateDelay)
                                    });
        }

        /// <summary>
        /// isFreeSpins only selects the jackpot panel variant and has no effect when recovery is
        /// true.
        /// </summary>
        public AbstractIntervalAction GetShowRespinSlotAnimation(bool recovery, bool isFreeSpins = false)
        {
            // A recovered game uses "empty" for the jackpot panel, with no hide animation; free
            // spins use the dimmed variant.
            return new SeriesAction(new AbstractIntervalAction[]
                {
                    _jackpotPanel.GetAnimation(recovery ? "empty" : isFreeSpins ? "hide_dimmed" : "hide"),
                    _respinSlot.GetAnimation("show"),
                    _regularSlot.GetAnimation("hide"),
                    new FuncIntervalAction(() => SwitchIcons(true), true)
                });
        }

        /// <summary>
        /// Restores the regular slot before the respin parts are hidden, then hides and
        /// deinitializes the cover and stops the respin music.
        /// </summary>
        public AbstractIntervalAction GetHideRespinSlotAnimation(bool isFreeSpins)
        {
            // Icons are switched back to "reel" after the regular slot returns to "default" and
            // before the respin slot is hidden.
            return new SeriesAction(new AbstractIntervalAction[]
                {
                    _regularSlot.GetAnimation("default"),
                    new FuncIntervalAction(() => SwitchIcons(false), true),
                    _respinSlot.GetAnimation("hide"),
                    _respinPanel.GetAnimation("hide"),
                    _jackpotPanel.GetAnimation(isFreeSpins ? "show_dimmed" : "show"),
                    _cover.GetAnimation("default"),
                    new FuncIntervalAction(() =>
                                           {
                                               // This leaves the cover in the same state as after
                                               // the constructor, so the next InitCover initializes
                                               // and shows it again.
                                               _cover.Hidden = true;
                                               _cover.Deinitialize();
                                           }, true),
                    new FuncIntervalAction(() => _reSpinBgMusic.PostStateMachineEvent("stop_sound"), true)
                });
        }

        /// <summary>
        /// Does nothing if the cover is already initialized, so repeated calls don't reset it or
        /// show it again.
        /// </summary>
        public void InitCover()
        {
            // IsInitialized is false after the constructor and after the hide-respin sequence, so
            // the cover is brought back once per respin round.
            if (!_cover.IsInitialized)
            {
                _cover.Initialize();
                _cover.Hidden = false;
            }
        }

        public AbstractIntervalAction GetStartCoverAnimation()
        {
            // The link animation and the start of the respin music run together rather than one
            // after the other.
            return new ParallelInterval(new AbstractIntervalAction[]
                {
                    _cover.GetAnimation(CoverLinkAnimItemId),
                    new FuncIntervalAction(() =>
                                           {
                                               _reSpinBgMusic.PostStateMachineEvent("sound");
                                           }, true)
                });
        }

        public AbstractIntervalAction GetTransformCoverAnimation()
        {
            // The fade-out sound starts together with the cover's feature animation.
            return new ParallelInterval(new AbstractIntervalAction[]
                {
                    _cover.GetAnimation(CoverFeatureAnimItemId),
                    _coverFadeOutSound.GetAnimation("play")
                });
        }

        /// <summary>
        /// Wrapping the call in an action delays the engine toggle until this step is reached in a
        /// sequence, instead of when the action is built.
        /// </summary>
        public AbstractIntervalAction GetEnableRespinEngineAnimation(bool enable)
        {
            return new FuncIntervalAction(() => EnableRespinEngine(enable), true);
        }

        /// <summary>
        /// Returns the respin panel to its "default" state once respins are done.
        /// </summary>
        public AbstractIntervalAction GetRespinCompleteAnimation()
        {
            return _respinPanel.GetAnimation("default");
        }

        public void StartRespinStepAnimation()
        {
            // "static" is posted before "spend" so the panel plays the spend transition from its
            // static state.
            _respinPanel.PostStateMachineEvent("static");

            _respinPanel.PostStateMachineEvent("spend");
        }

        public void UpdateRespinCounter(int count)
        {
            // The text is replaced directly with no animation; the three counter animations call
            // this first and then play or wait as needed, so a count of 3 shows as "3".
            _respinPanel.FindById("respin_txt").GetFormattedTextLine().Text = count.ToString();
        }

        private void SwitchIcons(bool isRespins)
        {
            // Icons 1 to 11 are switched; icon 0 is left alone.
            for (var reelIndex = 1; reelIndex < 12; reelIndex++)
            {
                // The first child of each icon gets "fs" during respins and "reel" otherwise, so
                // the same events must exist in every icon's state machine.
                _iconModel.Icon(reelIndex, false).GetChildren()[0].PostStateMachineEvent(isRespins ? "fs" : "reel");
            }
        }

        /// <summary>
        /// Engines 0 and 4 are always active and are skipped; only the respin row engines are
        /// toggled.
        /// </summary>
        public void EnableRespinEngine(bool enable)
        {
            // With five engines this sets Active on engines 1, 2 and 3 only; for example enable =
            // true turns on all three row strips at once.
            for (int i = 0; i < _reelEngines.Count; i++)
            {
                if (i != 4 && i != 0)
                {
                    _reelEngines[i].Active = enable;
                }
            }
        }
    }
}
