/*
 * Declares a panel with a click event, an info visibility toggle and settable position text.
 */
using System;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard.Ui
{
	internal interface ISlot272LeaderBoardMostBattlesWonPanel
	{
		event Action MostBattlesWonButtonClicked;

		void SetMostBattlesWonInfoVisible(bool isVisible);

		string MostBattlesWonPositionText { get; set; }
	}
}
