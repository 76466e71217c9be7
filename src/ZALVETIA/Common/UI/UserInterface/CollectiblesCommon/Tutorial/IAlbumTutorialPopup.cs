/*
 * Album tutorial popup: a content view with a Unit result that reports page changes as an int. It
 * is set up with the album reward, the album and promotion end dates, a dynamic page count, a VIP
 * flag and optional background web images.
 */
using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Models;
using Slots.Common.Navigation;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.Tutorial
{
    public interface IAlbumTutorialPopup :
        IContentViewWithResult<Unit>,
        IContentView,
        IDisposable
    {
        event Action<int> PageIndexChanged;
        
        /// <summary>
        /// isVipUser defaults to false and tutorialBackgroundImages to null, so both can be
        /// omitted.
        /// </summary>
        void InitializeTutorialData(long albumReward, DateTime albumEndDate, 
            DateTime promotionEndDate, int dynamicPagesCount, bool isVipUser = false, 
            List<WebImageNode> tutorialBackgroundImages = null);
    }
}
