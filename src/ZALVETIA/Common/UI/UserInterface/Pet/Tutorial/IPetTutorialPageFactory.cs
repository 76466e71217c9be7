/*
 * Extends the tutorial page factory with a settable int end timestamp and the page images to use.
 */
using System.Collections.Generic;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Models;

namespace ZALVETIA.Common.UI.UserInterface.Pet.Tutorial
{
    public interface IPetTutorialPageFactory : ITutorialPageFactory
    {
        int EndFeatureDateTs { get; set; }
        void SetPagesAssets(IList<WebImageNode> pagesAssets);
    }
}
