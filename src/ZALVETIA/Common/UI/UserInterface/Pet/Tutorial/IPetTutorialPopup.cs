/*
 * Pet tutorial popup that builds pages from an end timestamp and optional images, and jumps to a
 * page by index.
 */
using System.Collections.Generic;
using Monosyne;
using Slots.Common.Models;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.Pet.Tutorial
{
    public interface IPetTutorialPopup : IPopupV3<Unit>
    {
        void CreateTutorialPages(int endFeatureDateTs, IList<WebImageNode> pages = null);
        void GoToIndex(int index);
    }
}
