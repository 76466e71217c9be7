/*
 * Declares the main leaderboard panel: visibility, activation and touchability controls, three
 * button events, and settable texts for time remaining, player name and prize pool.
 */
using System;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard.Ui
{
	internal interface ISlot272LeaderBoardPanel
	{
		void Show();
		void Hide();
		void Activate();
		void Deactivate();
		void SetTouchable(bool isTouchable);

		event Action ActivateButtonClicked;
		event Action DeactivateButtonClicked;
		event Action WinHistoryButtonClicked;

		string TimeRemainingText { get; set; }
		string PlayerNameText { get; set; }
		string PrizePoolText { get; set; }
	}
}
