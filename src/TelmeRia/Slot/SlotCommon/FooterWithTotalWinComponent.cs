/*
 * Declares two empty footer components: a generic one over FooterWithGameStateMachine for any
 * SpinStopFooter, and a non-generic one that fixes the footer type to
 * FooterWithTotalWinWithoutLines.
 */
using Monosyne.Utils;
using Slots.Common;
using Slots.Common.SlotUi.Footer;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.BaseGame.Data;
using TelmeRia.Core;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Events.BonusEndEvents;

namespace TelmeRia.Slot.SlotCommon
{
	internal class FooterWithTotalWinComponent<TFooter> : FooterWithGameStateMachine<TFooter> where TFooter : SpinStopFooter
	{
	}

	internal class FooterWithTotalWinComponent : FooterWithTotalWinComponent<FooterWithTotalWinWithoutLines>
	{
	}
}
