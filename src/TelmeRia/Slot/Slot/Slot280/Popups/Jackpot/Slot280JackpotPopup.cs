/*
 * Shows the slot 280 jackpot popup with the won amount and one of four jackpot pages. The
 * controller builds the popup with the current stage's cancellation token and sets its text and
 * page state from a Slot280JackpotDto. In OnStart it shows the popup as a modal and completes once
 * the popup is gone. The popup derives from the auto-closing layout with a 4500 ms close time and
 * with IsCloseByTouch switched off.
 */
using System;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Shared;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Controllers;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot280.Popups.Jackpot
{
    [SceneResource("game280/slot/popups/jackpot/scene.object")]
    public class Slot280JackpotPopup : AutoClosePopupV3Layout<Unit>
    {
        protected ControlNode _page;
        protected BitmapTextNode _totalWin_text;

        public Slot280JackpotPopup(ContainerNode node) : base(node) { }

        protected override TimeSpan AutoCloseTime => TimeSpan.FromMilliseconds(4500);
        protected override bool IsCloseByTouch => false;

        public static class States
        {
            public const string Default = "default";
            public const string Jackpot0 = "jackpot_0";
            public const string Jackpot1 = "jackpot_1";
            public const string Jackpot2 = "jackpot_2";
            public const string Jackpot3 = "jackpot_3";
        }
        
        public void SetWinAmount(double winAmount)
        {
            // Every value, zero included, goes through ToCommaSeparatedString; there is no "0"
            // shortcut like the one in the end-of-free-spins popup.
            _totalWin_text.TextRenderer.Text = winAmount.ToCommaSeparatedString();
        }

        public void SetJackpot(int jackpotId)
        {
            // Ids 0 to 3 send jackpot_0 to jackpot_3 to the page. Any other id sends nothing, so
            // the page keeps whatever state it already had, because default is not sent here.
            switch (jackpotId)
            {
                case 0:
                    Page_Jackpot0();
                    break;
                case 1:
                    Page_Jackpot1();
                    break;
                case 2:
                    Page_Jackpot2();
                    break;
                case 3:
                    Page_Jackpot3();
                    break;
            }
        }
        
        public void Page_Default() =>
            _page.StateMachine.SendEvent(States.Default);
        
        public void Page_Jackpot0() =>
            _page.StateMachine.SendEvent(States.Jackpot0);

        public void Page_Jackpot1() =>
            _page.StateMachine.SendEvent(States.Jackpot1);

        public void Page_Jackpot2() =>
            _page.StateMachine.SendEvent(States.Jackpot2);

        public void Page_Jackpot3() =>
            _page.StateMachine.SendEvent(States.Jackpot3);

        protected override void InitializeComponents()
        {
            _page = _sceneObject.FindById<ControlNode>("page");
            // Looked up under the page node, so _page has to be assigned first.
            _totalWin_text = _page.FindById<BitmapTextNode>("totalWin_text");
            
            base.InitializeComponents();
        }
    }

    /// <summary>
    /// Read-only pair of the won amount and the jackpot id that SetJackpot maps to a page state.
    /// </summary>
    internal class Slot280JackpotDto
    {
        public double WinAmount { get; }
        public int JackpotId { get; }
        
        public Slot280JackpotDto(double winAmount, int jackpotId)
        {
            WinAmount = winAmount;
            JackpotId = jackpotId;
        }
    }
    
    internal class Slot280JackpotPopupController : ControllerWithResultBase
    {
        private readonly SlotUiControlFactory _slotUiControlFactory;

        private readonly IStageHolder _stageHolder;
        private readonly Slot280JackpotDto _jackpotDto;

        private Slot280JackpotPopup _popup;

        public Slot280JackpotPopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder, Slot280JackpotDto jackpotDto)
        {
            _slotUiControlFactory = slotUiControlFactory;
            _stageHolder = stageHolder;
            _jackpotDto = jackpotDto;
        }

        protected override async Task OnInitializeAsync()
        {
            try
            {
                // The token is read from the stage that is current at initialization. Cancellation
                // during creation lands in the empty catch and leaves _popup null.
                var cancellationToken = _stageHolder.CurrentStage.StageCancellationToken;
                _popup = await _slotUiControlFactory.CreateAndInitializeAsync<Slot280JackpotPopup>(cancellationToken);
                Utils.ThrowCanceledIfNull(_popup);

                _popup.SetWinAmount(_jackpotDto.WinAmount);
                _popup.SetJackpot(_jackpotDto.JackpotId);
            }
            catch (OperationCanceledException)
            {
            }
        }

        protected override async void OnStart()
        {
            if (_popup != null)
            {
                // The stage is read again here and its token is passed to the modal, so cancelling
                // that stage ends the wait early and the empty catch absorbs it.
                var currentSubSlotStage = _stageHolder.CurrentStage;
                // Complete waits until this modal is closed, which for this popup is the 4.5
                // second auto close, or its showing is cancelled.
                try
                {
                    await currentSubSlotStage.Screen.ShowModalPopupV3Async(_popup, currentSubSlotStage.StageCancellationToken);
                }
                catch (OperationCanceledException)
                {
                }
            }

            // Reached after the modal ends, after a cancelled wait, or at once when _popup is
            // null, so the controller completes in each of these cases.
            Complete(Unit.Nothing);
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            // Disposes the popup only if initialization created it.
            _popup?.Dispose();
        }
    }
}
