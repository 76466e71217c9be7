/*
 * Base for the jackpot panel. It keeps one Slot125JackpotPanelItem per progressive id, in
 * constructor order, and binds each item to its scene nodes and to a counting line of cloned digit
 * texts. Initialize must run before any hook. It creates three frame-pulse action activators,
 * finds the jackpot holder and bonus blink node, wires the free-spin panel buttons and loads the
 * win sound. It then subscribes to the init-game, make-request, end-free-spin and scene
 * active-changed events. Most handlers are empty virtual hooks for subclasses. Unsubscribe and
 * Deinitialize undo the subscriptions and stop the main activator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.MultiEngine.ActivityDetectors;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.SlotCommon.Slot125.Config;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Ext;
using Monosyne.Renderers;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.ShiftedCounter;
using Slots.Common.Utils.Machines;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot125.Jackpot
{
    internal class Slot125BaseJackpotComponent : ListenerSlotComponent
    {
        private const string JackpotStartBonusId = "jackpot_start_bonus";

        private const string ButtonFreeSpinsFirstId = "btn_fs_1";
        private const string ButtonFreeSpinsSecondId = "btn_fs_2";

        /// <summary>
        /// Each counting line gets this many cloned digit text nodes.
        /// </summary>
        protected const int JackpotDigitsBufferSize = 50;

        protected readonly IJackpotConfig JackpotConfig;
        /// <summary>
        /// Indexed in the same order as the progressive ids passed to the constructor.
        /// </summary>
        protected readonly Slot125JackpotPanelItem[] JackpotItems;

        /// <summary>
        /// ActionActivator runs the counter animations and BlinkActionActivator the bonus blink;
        /// both pause with the game scene, while JpPanelActionActivator, which slides the panel,
        /// does not.
        /// </summary>
        protected ActionActivator ActionActivator;
        protected ActionActivator BlinkActionActivator;
        protected ActionActivator JpPanelActionActivator;

        protected ControlNode JackpotHolder;
        protected ControlNode BonusBlink;
        private SoundPlayerNode _winSound;

        protected long LastTotalBet;
        protected int InitialFreeSpinsCount;

        protected virtual string JackpotsHolderName => "jackpot";

        protected readonly IActivityEngineDetector FreeSpinDetector = new FreeSpinsActivityEngineDetector();
        protected bool IsJackpotPanelVisible = true;

        public Slot125BaseJackpotComponent(IList<int> jackpotProgressiveIds, IJackpotConfig slotConfig)
        {
            JackpotConfig = slotConfig;

            JackpotItems = jackpotProgressiveIds.Select(id => new Slot125JackpotPanelItem(id)).ToArray();
        }

        public override void Initialize()
        {
            base.Initialize();

            // Holds a zero-length empty action until a subclass assigns counter animations.
            ActionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse)
            {
                Action = new EmptyIntervalAction(0)
            };

            BlinkActionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse);

            JpPanelActionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse);

            var slotScene = MachineEnvironment.SlotScene;
            JackpotHolder = slotScene.FindById<ControlNode>(JackpotsHolderName);
            BonusBlink = JackpotHolder.FindById<ControlNode>(JackpotStartBonusId);

            var cellFillParams = GetCellPropsProvider();

            for (var i = 0; i < JackpotItems.Length; i++)
            {
                // Items map to scene holders in reverse order: with 3 items, item 0 binds to
                // any_jackpot_2 and item 2 to any_jackpot_0.
                var jpHolder = JackpotHolder.FindById<AbstractNode>("any_jackpot_" + (JackpotItems.Length - i - 1));

                var digitalText = jpHolder.FindById<AbstractTextRendererNode>("digital_txt");
                // The digital text node is optional; when present it is hidden and kept on the
                // item.
                if(digitalText != null)
                {
                    digitalText.Hidden = true;
                    JackpotItems[i].TextComponent = digitalText;
                }

                var counterHolder = jpHolder.FindById<ContainerNode>("symbol_holder");

                // The symbol text has no null check, so it must exist; it is hidden and serves as
                // the template cloned into the counting line.
                var numberText = jpHolder.FindById<BitmapTextNode>("symbol_txt");
                numberText.Hidden = true;

                JackpotItems[i].CountingLine = GetCountingLine(cellFillParams, jpHolder, counterHolder, numberText);
            }

            InitializeFreeSpinsButtons();

            // PlayWinSound skips playback when this sound is null.
            _winSound = MachineEnvironment.SoundsScene.FindById<AbstractNode>("jackpot_win_sound").GetSound();

            GameStateMachine.InitGame.ParamedEntered += OnGameStart;
            GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequest;
            GameStateMachine.EndFreeSpinToIdle.Triggered += OnFreeSpinsEnded;
            MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
        }

        protected virtual void InitializeFreeSpinsButtons()
        {
            JackpotHolder.FindById<ButtonNode>(ButtonFreeSpinsFirstId).Clicked += OnJackpotPanelButtonClicked;
            JackpotHolder.FindById<ButtonNode>(ButtonFreeSpinsSecondId).Clicked += OnJackpotPanelButtonClicked;
        }

        protected virtual CellPropsProvider GetCellPropsProvider()
        {
            return new CellPropsProvider();
        }

        protected List<BitmapTextNode> GetClonedTexts(BitmapTextNode sample, ContainerNode holder, int count)
        {
            return CloningTextFieldFactory.Clone(sample, holder, count);
        }

        /// <summary>
        /// A counting line is built from the holder's size, one sample text line's size, the
        /// configured shift duration and 50 clones of the sample.
        /// </summary>
        protected virtual LineCells GetCountingLine(CellPropsProvider cellPropsProvider, AbstractNode jpHolder, ContainerNode counterHolder, BitmapTextNode sample)
        {
            return new LineCells(counterHolder.BoundingRect.Size(),
                                sample.TextLineRenderer.Size,
                                JackpotConfig.JackpotShiftDuration,
                                GetClonedTexts(sample, counterHolder, JackpotDigitsBufferSize),
                                cellPropsProvider);
        }

        protected virtual void OnGameStart(SpinResponse current, SpinResponse previous)
        {
            GameStateMachine.InitGame.ParamedEntered -= OnGameStart;
        }
        
        protected virtual void OnFreeSpinsEnded(Event e)
        {
        }

        protected virtual void OnJackpotPanelButtonClicked()
        {
        }

        protected virtual void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {
        }

        /// <summary>
        /// Only the counter and blink activators follow the scene's active state; the panel slide
        /// keeps running.
        /// </summary>
        protected virtual void OnActiveChanged(GameComponent pulser)
        {
            ActionActivator.Pause = !pulser.Active;
            BlinkActionActivator.Pause = !pulser.Active;
        }

        protected void PlayWinSound()
        {
            if (_winSound == null)
            {
                return;
            }

            // Stopping first restarts the sound from the beginning if a previous win is still
            // playing.
            _winSound.Stop();
            _winSound.Play();
        }

        public override void Deinitialize()
        {
            // Null-conditional because Deinitialize can run without a prior Initialize.
            ActionActivator?.Stop();

            base.Deinitialize();
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequest;
                GameStateMachine.EndFreeSpinToIdle.Triggered -= OnFreeSpinsEnded;
            }

            // Not guarded like the state machine subscriptions, so MachineEnvironment.GameScene
            // must still exist at this point.
            MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;

            base.Unsubscribe();
        }
    }
}
