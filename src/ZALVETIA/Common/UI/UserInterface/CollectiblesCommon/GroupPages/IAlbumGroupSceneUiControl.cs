/*
 * Album group scene, with a content holder and a swipe area. It holds next and previous group
 * callbacks and a KingdomSetClicked event carrying an int, and updates indicators, current-group
 * sets and item counts.
 */
using System;
using System.Collections.Generic;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.GroupPages
{
    public interface IAlbumGroupSceneUiControl
    {
        BoundsLayoutElementNode ContentHolder { get; }
        WidgetNode SwipeArea { get; }
        /// <summary>
        /// These two are settable Action properties rather than events, so each assignment replaces
        /// the earlier handler instead of adding to it.
        /// </summary>
        Action NextGroupClicked { get; set; }
        Action PrevGroupClicked { get; set; }
        event Action<int> KingdomSetClicked;
        void UpdateIndicators(List<int> groupIds);
        void CheckForCurrentGroupSets(int groupId);
        void UpdateItemsAmount(int itemsAmount, int collectedItemsAmount);
    }
}
