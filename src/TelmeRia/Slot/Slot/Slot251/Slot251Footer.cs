/*
 * Builds this game's footer on Slot144Footer. The win text shows the free spins amount during free
 * spins and the regular win otherwise, and the indicator follows free spin mode. The component
 * seeds the footer from the start game response at initialization. It zeroes the win before each
 * Start message goes to the base handler.
 */
using Slots.Common;
using TelmeRia.Slot.Slot.Slot92;
using Slots.Common.SlotUi.Footer;
using TelmeRia.Shared.Slot.Config.NRE;
using Monosyne.Scene.V3;
using TelmeRia.Slot.Footer;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Slot.Slot.Slot144;
using TelmeRia.Core;
using TelmeRia.Shared;

namespace TelmeRia.Slot.Slot.Slot251
{
    internal class Slot251Footer : Slot144Footer
    {
        public Slot251Footer(bool autoSpinEnabled, IEventAggregator eventAggregator) : base(autoSpinEnabled, eventAggregator)
        {

        }

        public override void PostConstruction(ISlotFooter scene)
        {
            base.PostConstruction(scene);
            SlotFooter.WinText.TextRenderer.Text = "0";
        }

        public override void SetWin(long win, long freeSpinsAmount = 0)
        {
            SetActiveFreeSpinsTexts(IsFreeSpins);
            // Example: with IsFreeSpins true, win 500 and freeSpinsAmount 1200, the text is built
            // from 1200, not 500.
            SlotFooter.WinText.TextRenderer.Text = StringFormater.StringSeparatedByCommaFromNumber(IsFreeSpins ? freeSpinsAmount : win);
            // Rescales the text after it changes.
            SlotFooter.WinText.FixTextScale();
        }

        public override void SetFreeSpinMode(bool enable)
        {
            base.SetFreeSpinMode(enable);

            if (enable)
                SlotFooter.Indicator_Freespins();
            else
                SlotFooter.Indicator_Empty();
        }
    }

    internal class Slot251FooterComponent : FooterWithGameStateMachine<Slot251Footer>
    {
        public override void Initialize()
        {
            base.Initialize();
            _footer.SetWin(
                StartGameResponse.WinAmount,
                (long)StartGameResponse.FreeSpinsAmount);
        }

        public override void Handle(Start message)
        {
            // Zeroing first means the base Start handling begins with a cleared win display.
            _footer.SetWin(0, 0);
            base.Handle(message);
        }
    }
}
