/*
 * Drives the jackpot popup's scene. After the inherited setup it hides extra total win texts. It
 * then collects the text nodes for the jackpot win, the coin win and the stage count, plus the
 * page node whose state machine selects the view. PreInit writes the amounts into those nodes and
 * SetState switches the page. InitializeComponents must run before either method, because both use
 * the nodes it finds.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot170.Jackpot
{
    internal class Slot170JackpotPopup : InnerJackpotPopupV3
    {
        /// <summary>
        /// Top and bottom nodes are collected in each list, and both nodes in a list get the same
        /// value.
        /// </summary>
        private readonly List<BitmapTextNode> _rapidFireTexts = new List<BitmapTextNode>();
        private readonly List<BitmapTextNode> _fastCashTexts = new List<BitmapTextNode>();

        private BitmapTextNode _rapidFiresAmountText;
        private ControlNode _page;

        public Slot170JackpotPopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // Called after base.InitializeComponents, so the comparison uses whatever TotalWinTxt
            // holds at that point.
            HideExtraWinText();
            _rapidFireTexts.Add(_sceneObject.FindById<BitmapTextNode>("rf_win_top"));
            _rapidFireTexts.Add(_sceneObject.FindById<BitmapTextNode>("rf_win_bot"));
            _fastCashTexts.Add(_sceneObject.FindById<BitmapTextNode>("coin_win_bot"));
            _fastCashTexts.Add(_sceneObject.FindById<BitmapTextNode>("coin_win_top"));
            _rapidFiresAmountText = _sceneObject.FindById<BitmapTextNode>("rf_stage");
            _page = _sceneObject.BfSearch<ControlNode>("page");
        }

        public void PreInit(long jackpotWin, long fastCacheWin, long totalWin, int rapidFireAmount)
        {
            // The total goes through the inherited SetWin, while the jackpot and coin amounts are
            // formatted with ToCommaSeparatedString.
            SetWin(totalWin);
            _rapidFireTexts.ForEach(
                x => x.GetFormattedTextLine()
                    .Text = jackpotWin.ToCommaSeparatedString());
            _fastCashTexts.ForEach(
                x => x.GetFormattedTextLine()
                    .Text = fastCacheWin.ToCommaSeparatedString());
            // The stage count is written with plain ToString, unlike the amounts above.
            _rapidFiresAmountText.GetFormattedTextLine()
                .Text = rapidFireAmount.ToString();
        }

        public void SetState(string popupStateId)
        {
            // The id is posted unchanged as an event to the page's state machine, and no check is
            // made here that the id is one it knows.
            _page.PostStateMachineEvent(popupStateId);
        }

        private void HideExtraWinText()
        {
            _sceneObject.FindAllById<BitmapTextNode>("totalWin_text")
                .ForEach(
                    delegate(BitmapTextNode textField)
                    {
                        // Every node with this id except TotalWinTxt is hidden, so this method
                        // leaves only that one unhidden.
                        if (textField != TotalWinTxt)
                        {
                            textField.Hidden = true;
                        }
                    });
        }
    }
}
