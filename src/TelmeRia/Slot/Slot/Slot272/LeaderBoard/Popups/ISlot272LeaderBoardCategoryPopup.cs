/*
 * Declares a leaderboard category popup whose result type is Unit. It raises previous and next
 * button events and manages a scrollable list of layout element items that can be read back by
 * type.
 */
using System;
using System.Collections.Generic;
using Monosyne;
using Slots.Common.Screen;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot272.LeaderBoard.Popups
{
	internal interface ISlot272LeaderBoardCategoryPopup : IContentViewWithResult<Unit>
	{
		event Action PrevButtonClicked;
		event Action NextButtonClicked;

		void AddItem(LayoutElementUiControl item);
		void RemoveItem(LayoutElementUiControl item);
		IList<T> GetItems<T>();
		void UpdateScrollArea();
		void ScrollToStart();
	}
}
