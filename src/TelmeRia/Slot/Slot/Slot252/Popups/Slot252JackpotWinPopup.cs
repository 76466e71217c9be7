/*
 * Base for auto-closing jackpot win popups. InitializeComponents looks up the background node and
 * the win text node by id, and each subclass's Init posts a state event to that background and
 * writes the amount with comma separators. The mega variant closes after 4000 ms.
 */
using System;
using Monosyne;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot252.Popups
{
    internal abstract class Slot252JackpotWinPopup : AutoClosePopupV3Layout<Unit>
    {
        protected AbstractNode _popupBg;
        protected AbstractTextRendererNode _totalWin;

        public Slot252JackpotWinPopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _popupBg = FindById<AbstractNode>("bg_popup");
            _totalWin = FindById<AbstractTextRendererNode>("totalWin_text");
        }

        /// <summary>
        /// Implementations use the nodes found in InitializeComponents, so Init has to come after
        /// component setup.
        /// </summary>
        public abstract void Init(long totalWin, string state);
    }

    [SlotResource("slot/popups/jackpot/scene.object")]
    internal class Slot252MegaJackpotWinPopup : Slot252JackpotWinPopup
    {
        public Slot252MegaJackpotWinPopup(ContainerNode node) : base(node)
        {
        }

        protected override TimeSpan AutoCloseTime => TimeSpan.FromMilliseconds(4000);

        public override void Init(long totalWin, string state)
        {
            _popupBg.PostStateMachineEvent(state);
            _totalWin.TextRenderer.Text = totalWin.ToCommaSeparatedString();
        }
    }
}
