/*
 * Album main page. It raises events for set clicks (by int id) and for the next and previous page.
 * It exposes int-keyed action dictionaries for transitions, dots, pages and navigation dot states,
 * plus a swipe area. Its setters update a set's new-item count, item text, collected state and
 * badge.
 */
using System;
using System.Collections.Generic;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.Album
{
	public interface IAlbumMainPageUiControl
	{
		event Action<int> SetClick;
		event Action NextPageClick;
		event Action PrevPageClick;
     
		Dictionary<int, Action> TransitionAnimations { get; }
		Dictionary<int, Action> DotsAnimations { get; }
		Dictionary<int, Action> AlbumPages { get; }
		Dictionary<int, Action> NavDotsStates { get; }
		
		WidgetNode SwipeArea { get; }

		void SetArrowsState(bool prevButtonEnabled, bool nextButtonEnabled);
		void SetNewIndicationCount(int setId, int count);
		void SetItemsCount(int setId, string text);
		/// <summary>
		/// When collected is omitted it defaults to true.
		/// </summary>
		void SetGroupCollected(int setId, bool collected = true);
		void SetGroupCollectedBadge(int setId, bool newCardsExist);
	}
}
