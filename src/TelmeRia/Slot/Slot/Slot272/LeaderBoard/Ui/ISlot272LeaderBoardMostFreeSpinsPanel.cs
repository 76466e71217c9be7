/*
 * Declares a panel with a click event, an info visibility toggle and settable position text.
 */
using System;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard.Ui
{
	internal interface ISlot272LeaderBoardMostFreeSpinsPanel
	{
		event Action MostFreeSpinsButtonClicked;

		void SetMostFreeSpinsInfoVisible(bool isVisible);

		string MostFreeSpinsPositionText { get; set; }
	}
}
