/*
 * Shows the bingo win popup loaded from the scene resource named in the attribute.
 * InitializeComponents binds the win text nodes and the collect button. Init fills the texts and
 * picks a bingo or jackpot state, and the collect button closes the popup. Dispose unhooks the
 * click handler.
 */
using System.Collections.Generic;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot188.Bingo
{
    [SlotResource("slot/popups/bingo_win/scene.object")]
    internal class BingoPopup : PopupV3Layout<Unit>
    {
        private const string TotalWinAmountTextId = "total_win_text";
        private const string BingoWinAmountTextId = "bingo_win_text";
        private const string JackpotWinAmountTextId = "jackpot_win_text";
        private const string CollectButtonId = "collect_button";

        private IList<TextRendererNode> _totalWinText;
        private IList<TextRendererNode> _bingoWinText;
        private IList<TextRendererNode> _jackpotWinText;
        private ButtonNode _collectButton;

        public BingoPopup(ContainerNode node)
            :base(node)
        {
            
        }

        protected override void InitializeComponents()
        {
            // FindAllById is used so that every copy of each text in the scene object is updated.
            _totalWinText = _sceneObject.FindAllById<TextRendererNode>(TotalWinAmountTextId);
            _bingoWinText = _sceneObject.FindAllById<TextRendererNode>(BingoWinAmountTextId);
            _jackpotWinText = _sceneObject.FindAllById<TextRendererNode>(JackpotWinAmountTextId);
            _collectButton = _sceneObject.FindById<ButtonNode>(CollectButtonId);

            _collectButton.Clicked += OnCollectButtonClicked;
        }

        
        /// <summary>
        /// The total is win plus jackpot. A negative jackpotId selects the bingo state, and any
        /// other id selects jp_ plus the id, for example jp_1. This matches the -1 that
        /// BingoHelper.GetJackpotId returns below the minor threshold.
        /// </summary>
        public void Init(long winAmount, long jackpotAmount, int jackpotId)
        {
            var total = (winAmount + jackpotAmount).ToCommaSeparatedString();
            _totalWinText.ForEach(x => x.TextRenderer.Text = total);
            _bingoWinText.ForEach(x => x.TextRenderer.Text = winAmount.ToCommaSeparatedString());
            _jackpotWinText.ForEach(x => x.TextRenderer.Text = jackpotAmount.ToCommaSeparatedString());

            var state = jackpotId < 0 ? "bingo" : $"jp_{jackpotId}";
            (_sceneObject as ControlNode).PostStateMachineEvent(state);
        }

        protected virtual void OnCollectButtonClicked()
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _collectButton.Clicked -= OnCollectButtonClicked;
            }

            base.Dispose(disposing);
        }
    }
}
