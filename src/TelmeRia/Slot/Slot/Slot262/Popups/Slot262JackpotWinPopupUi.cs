/*
 * Jackpot win popup bound to a scene resource: it finds its four nodes when components initialize,
 * and Init then drives their state machines and texts from the win amount, jackpot state and
 * multiplier. The popup closes itself after three seconds.
 */
using System;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Renderers;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
       
namespace TelmeRia.Slot.Slot.Slot262.Popups
{
    [SlotResource( "slot/popups/jackpot/scene.object")]
    internal class Slot262JackpotWinPopupUi : AutoClosePopupV3Layout<Unit>
    {
        protected AbstractNode _jackpotHolder;
        protected AbstractNode _multiplierHolder;

        protected AbstractTextRendererNode _totalWinText;
        protected AbstractTextRendererNode _multiplierText;

        protected override TimeSpan AutoCloseTime => TimeSpan.FromMilliseconds(3000);
        public Slot262JackpotWinPopupUi(ContainerNode node) : base(node) { }
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _jackpotHolder = FindById<AbstractNode>("jp_names");
            _multiplierHolder = FindById<AbstractNode>("multiplier");

            _totalWinText = FindById<AbstractTextRendererNode>("totalWin_text");
            _multiplierText = FindById<AbstractTextRendererNode>("multiplier_txt");
        }

        /// <summary>
        /// Must run after InitializeComponents, because it uses the nodes found there. The jackpot
        /// state string is posted unchanged as a state machine event. A multiplier of 1 or less
        /// hides the multiplier node, yet its text is still set, so 1 gives "1x".
        /// </summary>
        public void Init(long winAmount, string jpState, int multiplier)
        {
            _jackpotHolder.PostStateMachineEvent(jpState);
            _multiplierHolder.PostStateMachineEvent(multiplier > 1 ? "show" : "hide");
            _totalWinText.TextRenderer.Text = winAmount.ToCommaSeparatedString();
            _multiplierText.TextRenderer.Text = multiplier + "x";
        }
    }
}
