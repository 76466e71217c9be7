/*
 * Declares a panel with a click event, an info visibility toggle, and settable texts for position
 * and free spins win amount.
 */
using System;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard.Ui
{
	internal interface ISlot272LeaderBoardTopFreeSpinsWinPanel
	{
		event Action TopFreeSpinsWinButtonClicked;

		void SetTopFreeSpinsWinInfoVisible(bool isVisible);

		string TopFreeSpinsWinPositionText { get; set; }
		string TopFreeSpinsWinFsWinAmountText { get; set; }
	}
}
