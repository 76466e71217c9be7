using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Shared;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Controllers;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot277.SuperBonus
{
    /// <summary>
    /// The DTO is passed to a Slot277SuperBonusTooltipPopupController. OnInitializeAsync creates
    /// the tooltip popup through the UI factory and fills it from the DTO. OnStart shows it as a
    /// modal popup on the current stage and completes with Unit.Nothing once that await returns.
    /// OnDispose releases it. The popup's SetData depends on the node fields that its
    /// InitializeComponents looks up by id. If initialization is cancelled, _popup stays null,
    /// OnStart returns at once, and no result is completed.
    /// </summary>
    public class Slot277SuperBonusPopupDto
    {
        public IEnumerable<string> ActiveSectors { get; set; }
        public int FreeSpinsLeft { get; set; }
        public double AverageBet { get; set; }
    }

    [SlotResource("slot/popups/tooltip/scene.object")]
    internal class Slot277SuperBonusTooltipPopup : PopupV3Layout<Unit>
    {
        protected BitmapTextNode TotalBetNode;
        protected BitmapTextNode FreeSpinsLeftCounter;
        protected AbstractNode FreeSpinsCounterStates;
        protected ButtonNode BackToGameButton;
        /// <summary>
        /// Filled by name pattern. SetActiveSectors addresses these nodes by position in this list.
        /// </summary>
        protected IList<AbstractNode> SelectorNodes;

        public Slot277SuperBonusTooltipPopup(ContainerNode node) : base(node)
        {
        }

        public void SetData(Slot277SuperBonusPopupDto data)
        {
            SetFreeSpinsLeft(data.FreeSpinsLeft);
            SetTotalBet(data.AverageBet);
            SetActiveSectors(data.ActiveSectors);
        }

        private void SetFreeSpinsLeft(int count)
        {
            // A positive count is written as text. Zero or a negative count instead posts
            // "show_next" to the counter's state machine and leaves the text as it was.
            if (count > 0)
            {
                FreeSpinsLeftCounter.TextRenderer.Text = count.ToString();
            }
            else
            {
                FreeSpinsCounterStates.PostStateMachineEvent("show_next");
            }
        }

        private void SetTotalBet(double totalBet)
        {
            TotalBetNode.TextRenderer.Text = totalBet.ToCommaSeparatedString();
        }

        private void SetActiveSectors(IEnumerable<string> activeSectors)
        {
            // The i-th sector string becomes the state machine event of the i-th selector node.
            // For example, sectors ["a", "b"] send "a" to selector 0 and "b" to selector 1, and
            // later selectors receive no event.
            var counter = 0;

            foreach (var sector in activeSectors)
            {
                SelectorNodes[counter++].PostStateMachineEvent(sector);
            }
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            
            // Node lookups happen here, so they must finish before SetData touches any of these
            // fields.
            SelectorNodes = this.FindAllByPattern("selector_{0}", 0);
            TotalBetNode = FindById<BitmapTextNode>("fs_total_bet");
            FreeSpinsCounterStates = FindById<AbstractNode>("counter");
            FreeSpinsLeftCounter = FindById<BitmapTextNode>("fs_value");
            BackToGameButton = FindById<ButtonNode>("backtogame_button");
        }
    }

    public class Slot277SuperBonusTooltipPopupController : ControllerWithResultBase
    {
        private readonly SlotUiControlFactory _slotUiControlFactory;
        private readonly IStageHolder _stageHolder;

        private readonly Slot277SuperBonusPopupDto _superBonusDto;

        /// <summary>
        /// Null until OnInitializeAsync succeeds, and it stays null if creation is cancelled.
        /// </summary>
        private Slot277SuperBonusTooltipPopup _popup;

        public Slot277SuperBonusTooltipPopupController(SlotUiControlFactory slotUiControlFactory, IStageHolder stageHolder, Slot277SuperBonusPopupDto superBonusDto)
        {
            _slotUiControlFactory = slotUiControlFactory;
            _stageHolder = stageHolder;
            _superBonusDto = superBonusDto;
        }

        protected override async Task OnInitializeAsync()
        {
            try
            {
                var cancellationToken = _stageHolder.CurrentStage.StageCancellationToken;

                // SetData runs only after creation succeeds. A cancelled creation skips it, and
                // the catch absorbs the exception.
                _popup = await _slotUiControlFactory.CreateAndInitializeAsync<Slot277SuperBonusTooltipPopup>(cancellationToken);
                _popup.SetData(_superBonusDto);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Uses async void as an override. It returns early when no popup was created. Complete is
        /// reached only after the modal await returns, so cancellation leaves the controller
        /// without a result.
        /// </summary>
        protected override async void OnStart()
        {
            if (_popup == null)
            {
                return;
            }

            try
            {
                var stage = _stageHolder.CurrentStage;

                await stage.Screen.ShowModalPopupV3Async<Unit>(_popup, stage.StageCancellationToken, null);

                Complete(Unit.Nothing);
            }
            catch (OperationCanceledException) { }
        }

        protected override void OnStop() {}

        protected override void OnDispose()
        {
            // Null-conditional because the popup may never have been created.
            _popup?.Dispose();
        }
    }
}
