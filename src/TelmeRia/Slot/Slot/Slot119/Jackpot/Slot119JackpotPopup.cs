/*
 * Popup shown for a jackpot win, which selects its text page from the doubloon count.
 */
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using Monosyne.Scene.V3;
using Monosyne.Ext;
using Monosyne.Utils;

namespace TelmeRia.Slot.Slot.Slot119.Jackpot {
    internal class Slot119JackpotPopup : InnerJackpotPopupWithSkipV3 {
        public Slot119JackpotPopup(ContainerNode node) :
            base(node) {}

        /// <summary>
        /// Three or more doubloons post grand_txt, two post major_txt and one posts minor_txt;
        /// zero, or no "page" node, posts nothing.
        /// </summary>
        public void SetPage(int doubloonCount)
        {
            var pageNode = BfSearch<ControlNode>("page");
            if (pageNode != null)
            {
                if (doubloonCount >= 3)
                {
                    pageNode.PostStateMachineEvent("grand_txt");  
                }
                else if (doubloonCount >= 2)
                {
                    pageNode.PostStateMachineEvent("major_txt");
                }
                else if (doubloonCount >= 1)
                {
                    pageNode.PostStateMachineEvent("minor_txt");
                }
            }
        }
    }
}
