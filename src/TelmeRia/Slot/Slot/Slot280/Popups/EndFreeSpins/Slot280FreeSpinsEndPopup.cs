/*
 * Shows the slot 280 result popup at the end of free spins. The controller takes a
 * Slot280EndFreeSpinDto and creates the popup through the factory, using the current stage's
 * cancellation token. It fills in the spin count, win amount and mode, then picks one of three
 * page states from the amount and the super flag. OnStart shows the popup as a modal and calls
 * Complete once it is gone, and OnDispose releases it. The popup itself only writes text nodes and
 * sends event names to the state machines of its page, back button and mode nodes, all found by id
 * when it initializes.
 */
using System;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.FreeSpinsLogic.End.Data;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Controllers;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot280.Popups.EndFreeSpins
{
    [SceneResource("game280/slot/popups/freespins/scene.object")]
    public class Slot280EndFreeSpinsPopup : PopupV3Layout<Unit>
    {
        /// <summary>
        /// Found by id "page" in InitializeComponents; the other four nodes are looked up beneath
        /// it, so it has to be assigned first.
        /// </summary>
        protected ControlNode _page;
        protected ButtonNode _back_button;
        protected BitmapTextNode _spinsWin_text;
        protected BitmapTextNode _totalwin_text;
        protected ControlNode _mode;
        
        public Slot280EndFreeSpinsPopup(ContainerNode node) : base(node) { }

        public static class States
        {
            /// <summary>
            /// Event names passed to SendEvent: the page takes the first three, the back button
            /// takes up, and the mode node takes the four game names.
            /// </summary>
            public const string Win = "win";
            public const string SuperWin = "super_win";
            public const string Lose = "lose";
            public const string Up = "up";
            public const string Game1 = "game_1";
            public const string Game2 = "game_2";
            public const string Game3 = "game_3";
            public const string Game4 = "game_4";
        }
        
        public void SetMode(Slot280GameMode mode)
        {
            // Each of the four free-spins modes maps to its game_N event on the mode node; any
            // other mode value sends nothing and leaves that node as it was.
            switch (mode)
            {
                case Slot280GameMode.FreeSpinsMode1:
                    Mode_Game1();
                    break;
                case Slot280GameMode.FreeSpinsMode2:
                    Mode_Game2();
                    break;
                case Slot280GameMode.FreeSpinsMode3:
                    Mode_Game3();
                    break;
                case Slot280GameMode.FreeSpinsMode4:
                    Mode_Game4();
                    break;
            }
        }

        public void SetFreeSpinCount(int count)
        {
            _spinsWin_text.TextRenderer.Text = count.ToString();
        }
        
        public void SetWinAmount(double amount)
        {
            // Only a positive amount goes through ToCommaSeparatedString; zero, a negative value
            // or NaN (every comparison with NaN is false) shows plain "0".
            _totalwin_text.TextRenderer.Text = amount > 0 ? amount.ToCommaSeparatedString() : "0";
        }
        
        /// <summary>
        /// The three Show*State wrappers forward to the page helpers below; the controller calls
        /// exactly one of them after the text and mode are set.
        /// </summary>
        public void ShowWinState()
        {
            Page_Win();
        }

        public void ShowSuperWinState()
        {
            Page_SuperWin();
        }

        public void ShowLoseState()
        {
            Page_Lose();
        }
        
        public void Page_Win() =>
            _page.StateMachine.SendEvent(States.Win);
        
        public void Page_SuperWin() =>
            _page.StateMachine.SendEvent(States.SuperWin);

        public void Page_Lose() =>
            _page.StateMachine.SendEvent(States.Lose);

        public void BackButton_Up() =>
            _back_button.StateMachine.SendEvent(States.Up);

        public void Mode_Game1() =>
            _mode.StateMachine.SendEvent(States.Game1);

        public void Mode_Game2() =>
            _mode.StateMachine.SendEvent(States.Game2);

        public void Mode_Game3() =>
            _mode.StateMachine.SendEvent(States.Game3);

        public void Mode_Game4() =>
            _mode.StateMachine.SendEvent(States.Game4);

        protected override void InitializeComponents()
        {
            _page = _sceneObject.FindById<ControlNode>("page");
            _back_button = _page.FindById<ButtonNode>("back_button");
            _spinsWin_text = _page.FindById<BitmapTextNode>("spinsWin_text");
            _totalwin_text = _page.FindById<BitmapTextNode>("totalwin_text");
            _mode = _page.FindById<ControlNode>("mode");
            
            // The fields are assigned before base.InitializeComponents runs, so they are already
            // set when the base initializes.
            base.InitializeComponents();
        }
    }

    /// <summary>
    /// Adds to the base end-of-free-spins data the mode that picks the mode art and the flag that
    /// selects the super-win page.
    /// </summary>
    internal class Slot280EndFreeSpinDto : EndFreeSpinDto
    {
        public Slot280GameMode Mode { get; }
        public bool IsSuperFreeSpins { get; }
        
        public Slot280EndFreeSpinDto(double freeSpinsAmount, int totalFreeSpins, int freeSpinModeId, Slot280GameMode mode, bool isSuperFreeSpins) 
            : base(freeSpinsAmount, totalFreeSpins, freeSpinModeId)
        {
            Mode = mode;
            IsSuperFreeSpins = isSuperFreeSpins;
        }
    }
    
    internal class Slot280FreeSpinsEndPopupController : ControllerWithResultBase
    {
        private readonly SlotUiControlFactory _slotUiControlFactory;

        private readonly IStageHolder _stageHolder;
        private readonly Slot280EndFreeSpinDto _freeSpinDto;

        private Slot280EndFreeSpinsPopup _popup;

        public Slot280FreeSpinsEndPopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder, Slot280EndFreeSpinDto freeSpinDto)
        {
            _slotUiControlFactory = slotUiControlFactory;
            _stageHolder = stageHolder;
            _freeSpinDto = freeSpinDto;
        }

        protected override async Task OnInitializeAsync()
        {
            try
            {
                // If creation is cancelled, the catch below swallows it and _popup stays null,
                // which makes OnStart skip the modal and complete at once.
                var cancellationToken = _stageHolder.CurrentStage.StageCancellationToken;
                _popup = await _slotUiControlFactory.CreateAndInitializeAsync<Slot280EndFreeSpinsPopup>(cancellationToken);
                Utils.ThrowCanceledIfNull(_popup);

                _popup.SetFreeSpinCount(_freeSpinDto.TotalFreeSpins);
                _popup.SetWinAmount(_freeSpinDto.FreeSpinsAmount);
                _popup.SetMode(_freeSpinDto.Mode);
                
                // Super win needs both a positive amount and the super flag, and a positive amount
                // alone gives win. An amount of 0 gives lose even when IsSuperFreeSpins is true.
                if (_freeSpinDto.FreeSpinsAmount > 0 && _freeSpinDto.IsSuperFreeSpins)
                    _popup.ShowSuperWinState();
                else if (_freeSpinDto.FreeSpinsAmount > 0)
                    _popup.ShowWinState();
                else
                    _popup.ShowLoseState();
            }
            catch (OperationCanceledException) {}
        }

        /// <summary>
        /// Complete runs after the modal closes or its showing is cancelled, or right away when the
        /// popup was never created.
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
}
