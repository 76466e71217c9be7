/*
 * Builds tutorial pages on demand through the collectibles control factory, passing the page index
 * as a string to identify each page. Index 1 always gets the spares page, filled with the current
 * SparesCount before it is returned. Every other index creates whatever page type the caller asks
 * for.
 */
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon;
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarConverter.Tutorial.Pages;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene;

namespace ZALVETIA.Common.UI.UserInterface.FortunesOdyssey.StarConverter.Tutorial {
  public class FortunesOdysseyStarConverterTutorialPageFactory : ITutorialPageFactory {
    protected readonly ICollectiblesControlFactory CollectiblesControlFactory;

    const int SparesPageIndex = 1;

    /// <summary>
    /// Read when page 1 is created, so set it before requesting that page; later changes don't
    /// update an existing page.
    /// </summary>
    public int SparesCount { get; set; }

    public FortunesOdysseyStarConverterTutorialPageFactory(ICollectiblesControlFactory collectiblesControlFactory) {
      CollectiblesControlFactory = collectiblesControlFactory;
    }

    public virtual T GetPage<T>(int index) where T : ScrollItemUiControl {
      if (index == SparesPageIndex) {
        var sparesPage = CollectiblesControlFactory.CreateAndInitialize<StarConverterTutorialSparesPage>(index.ToString());
        sparesPage.SetSpares(SparesCount);
        // The cast goes through object because T isn't known to be the spares page type. If the
        // caller's T doesn't match, "as" returns null.
        return (object)sparesPage as T;
      }
      return CollectiblesControlFactory.CreateAndInitialize<T>(index.ToString());
    }
  }
}
