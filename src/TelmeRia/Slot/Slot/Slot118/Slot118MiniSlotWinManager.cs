/*
 * Classifies the outcome of a mini-slot spin and applies jackpot wins. GetWinType checks the
 * middle row of the first three reels for the jackpot icon of that engine. If that fails, it
 * grades the spin by its win lines and by the win amount against five times the total bet.
 * WinJackpot writes the current collapsing win into the footer's total-win text, resets the
 * matching jackpot panel entry and pushes the new value to DynamicPaytable, which must be assigned
 * before the call. Mini-slot indexes here are 1-based; GetJackpotValue takes a 0-based panel
 * index.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.InnerTickableJackpot;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot118
{
    internal class Slot118MiniSlotWinManager : Components.SlotComponent
    {
        private readonly IJackpotComponent _jpPanelComponent;
        private const int MiniSlotWidth = 3;
        private const int LineOnSlot = 1;
        private const int X5Win = 5;
        private readonly int[] _jackpotIcons;
        private readonly SlotCommon.FooterWithTotalWinComponent _footerComponent;
        private FooterWithTotalWinWithoutLines _footer;
        public Slot118DynamicPaytableComponent DynamicPaytable { get; set; }

        /// <summary>
        /// Casts the footer on first use and caches it; if the footer is another type this stays
        /// null and WinJackpot throws.
        /// </summary>
        private FooterWithTotalWinWithoutLines Footer =>
            _footer ?? (_footer = _footerComponent.Footer as FooterWithTotalWinWithoutLines);

        public Slot118MiniSlotWinManager(IJackpotComponent jpPanelComponent,
            FooterWithTotalWinComponent footerComponent, int[] jackpotIcons)
        {
            _jpPanelComponent = jpPanelComponent;
            _footerComponent = footerComponent;
            _jackpotIcons = jackpotIcons;
        }

        public MiniSlotWinType GetWinType(int engineIndex, SpinResponse response, List<List<int>> viewReels)
        {
            // Engine 0 never gives a mini-slot result; engine n is compared against
            // _jackpotIcons[n - 1].
            if (engineIndex <= 0)
                return MiniSlotWinType.None;

            var jackpot = true;
            for (var i = 0; i < MiniSlotWidth; i++)
                if (viewReels[i][LineOnSlot] != _jackpotIcons[engineIndex - 1])
                {
                    jackpot = false;
                    break;
                }
            if (jackpot)
                return MiniSlotWinType.Jackpot;

            if (!response.WinLines.Any())
                return MiniSlotWinType.None;

            // Example: with a total bet of 100, a win of 499 gives Other and a win of 500 gives
            // X5.
            if (response.WinAmount < response.GetTotalBet() * X5Win)
                return MiniSlotWinType.Other;

            return MiniSlotWinType.X5;
        }

        public void WinJackpot(int index)
        {
            Footer.TotalWinText.GetFormattedTextLine().Text = GameStateMachine.Stop.CurrentResponse.CollapsingWinAmount.ToCommaSeparatedString();
            // Converts the 1-based mini-slot index to the 0-based panel index, so WinJackpot(2)
            // resets panel entry 1 and reads its fresh value back.
            _jpPanelComponent.ResetJackpotManually(index - 1);
            DynamicPaytable.SetJackpotValue(GetJackpotValue(index - 1));
        }
        public long GetJackpotValue(int index)
            => _jpPanelComponent.GetJackpotValue(index);
    }
}
