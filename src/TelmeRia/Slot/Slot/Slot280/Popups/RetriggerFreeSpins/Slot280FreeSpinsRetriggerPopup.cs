/*
 * Shows a short popup when free spins are retriggered, announcing the added spin count. The
 * controller creates the popup with the current stage's cancellation token, writes FreeSpinsAmount
 * into every freespin_text node and sends freespins_add to the page. OnStart then shows the popup
 * as a modal and completes once it closes. The popup reuses the start-free-spins scene resource
 * but derives from the auto-closing layout. No mode event is sent on this path.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.FreeSpinsLogic.Start.Data;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using Monosyne;
using Monosyne.Components;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Controllers;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot280.Popups.RetriggerFreeSpins
{
    internal class Slot280FreeSpinsRetriggerPopupController : ControllerWithResultBase
    {
        private readonly SlotUiControlFactory _slotUiControlFactory;

        private readonly IStageHolder _stageHolder;
        /// <summary>
        /// Only FreeSpinsAmount is read from it, as the number of spins shown.
        /// </summary>
        private readonly FreeSpinStartDto _freeSpinDto;

        private Slot280RetriggerFreeSpinsPopup _popup;

        public Slot280FreeSpinsRetriggerPopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder, FreeSpinStartDto freeSpinDto)
        {
            _slotUiControlFactory = slotUiControlFactory;
            _stageHolder = stageHolder;
            _freeSpinDto = freeSpinDto;
        }

        protected override async Task OnInitializeAsync()
        {
            try
            {
                // Cancellation while creating is swallowed by the empty catch; _popup then stays
                // null and OnStart completes without showing anything.
                var cancellationToken = _stageHolder.CurrentStage.StageCancellationToken;
                _popup = await _slotUiControlFactory.CreateAndInitializeAsync<Slot280RetriggerFreeSpinsPopup>(cancellationToken);
                Utils.ThrowCanceledIfNull(_popup);

                _popup.SetFreeSpinCount(_freeSpinDto.FreeSpinsAmount);
                // The page gets freespins_add, not the freespins event the start popup sends.
                _popup.SetPopupShowState();
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// async void: the controller finishes through Complete, not a returned task, and Complete
        /// runs only after the modal closes or its showing is cancelled.
        /// </summary>
        protected override async void OnStart()
        {
            if (_popup != null)
            {
                var currentSubSlotStage = _stageHolder.CurrentStage;
                try
                {
                    await currentSubSlotStage.Screen.ShowModalPopupV3Async(_popup, currentSubSlotStage.StageCancellationToken);
                }
                catch (OperationCanceledException)
                {
                }
            }

            Complete(Unit.Nothing);
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            // Null-conditional because no popup exists when creation was cancelled.
            _popup?.Dispose();
        }
    }

    /// <summary>
    /// Same scene resource path as Slot280StartFreeSpinsPopup. This class differs in auto-closing
    /// and in showing the freespins_add page.
    /// </summary>
    [SceneResource("game280/slot/popups/start_freespins/scene.object")]
    public class Slot280RetriggerFreeSpinsPopup : AutoClosePopupV3Layout<Unit>
    {
        protected ControlNode _page;
        protected ButtonNode _start_button;
        protected ControlNode _mode;
        /// <summary>
        /// Every node with id freespin_text under page, gathered by FindAllById, so the same count
        /// can appear in several places.
        /// </summary>
        protected IReadOnlyCollection<BitmapTextNode> _pagefreespin_text;

        public Slot280RetriggerFreeSpinsPopup(ContainerNode node) : base(node) { }

        /// <summary>
        /// Three seconds, fed to the auto-close base, while IsCloseByTouch returns false for the
        /// touch option.
        /// </summary>
        protected override TimeSpan AutoCloseTime => TimeSpan.FromSeconds(3);
        protected override bool IsCloseByTouch => false;

        /// <summary>
        /// Event names for the page, start button and mode state machines; the controller's calls
        /// only send freespins_add, and the rest are reachable through the public helpers.
        /// </summary>
        public static class States
        {
            public const string Default = "default";
            public const string Freespins = "freespins";
            public const string FreespinsAdd = "freespins_add";
            public const string Up = "up";
            public const string Game1 = "game_1";
            public const string Game2 = "game_2";
            public const string Game3 = "game_3";
            public const string Game4 = "game_4";
            public const string Super1 = "super_1";
            public const string Super2 = "super_2";
            public const string Super3 = "super_3";
            public const string Super4 = "super_4";
        }
        
        public void SetPopupShowState()
        {
            Page_FreespinsAdd();
        }

        public void SetFreeSpinCount(int count)
        {
            // The same string is written to each collected node; with an empty collection nothing
            // changes.
            _pagefreespin_text.ForEach(x => x.TextRenderer.Text = count.ToString());
        }
        
        public void Page_Default() =>
            _page.StateMachine.SendEvent(States.Default);
        
        public void Page_Freespins() =>
            _page.StateMachine.SendEvent(States.Freespins);
        
        public void Page_FreespinsAdd() =>
            _page.StateMachine.SendEvent(States.FreespinsAdd);

        public void StartButton_Up() =>
            _start_button.StateMachine.SendEvent(States.Up);

        public void Mode_Game1() =>
            _mode.StateMachine.SendEvent(States.Game1);

        public void Mode_Game2() =>
            _mode.StateMachine.SendEvent(States.Game2);

        public void Mode_Game3() =>
            _mode.StateMachine.SendEvent(States.Game3);

        public void Mode_Game4() =>
            _mode.StateMachine.SendEvent(States.Game4);

        public void Mode_Super1() =>
            _mode.StateMachine.SendEvent(States.Super1);

        public void Mode_Super2() =>
            _mode.StateMachine.SendEvent(States.Super2);

        public void Mode_Super3() =>
            _mode.StateMachine.SendEvent(States.Super3);

        public void Mode_Super4() =>
            _mode.StateMachine.SendEvent(States.Super4);

        protected override void InitializeComponents()
        {
            _page = _sceneObject.FindById<ControlNode>("page");
            _start_button = _page.FindById<ButtonNode>("start_button");
            _mode = _page.FindById<ControlNode>("mode");
            // All freespin_text nodes are gathered, unlike the single-node lookups above, and they
            // come from beneath _page, which is found first.
            _pagefreespin_text = _page.FindAllById<BitmapTextNode>("freespin_text");
            
            base.InitializeComponents();
        }
    }
}
