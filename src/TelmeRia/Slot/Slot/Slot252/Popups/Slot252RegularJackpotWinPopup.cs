/*
 * Regular jackpot popup built from the same scene resource as the mega one, but it closes after
 * 2000 ms instead of 4000. Init posts the given state to the background and shows the amount with
 * commas.
 */
using System;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot252.Popups
{
    [SlotResource("slot/popups/jackpot/scene.object")]
    internal class Slot252RegularJackpotWinPopup : Slot252JackpotWinPopup
    {
        public Slot252RegularJackpotWinPopup(ContainerNode node) : base(node)
        {
        }

        protected override TimeSpan AutoCloseTime => TimeSpan.FromMilliseconds(2000);

        public override void Init(long totalWin, string state)
        {
            _popupBg.PostStateMachineEvent(state);
            _totalWin.TextRenderer.Text = totalWin.ToCommaSeparatedString();
        }
    }
}
