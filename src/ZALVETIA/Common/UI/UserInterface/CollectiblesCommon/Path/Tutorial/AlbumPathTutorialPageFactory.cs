/*
 * Creates tutorial pages by index: index 1 gets the dedicated second-page control, filled with
 * AvailableSteps, and every other index is created from its index text.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.Path.Tutorial
{
    public class AlbumPathTutorialPageFactory : ITutorialPageFactory
    {
        private readonly ICollectiblesControlFactory _collectiblesControlFactory;
        public int AvailableSteps { get; set; }
        
        public AlbumPathTutorialPageFactory(ICollectiblesControlFactory collectiblesControlFactory)
        {
            _collectiblesControlFactory = collectiblesControlFactory;
        }
        
        /// <summary>
        /// AvailableSteps is read when page 1 is created, so it must be set before that page is
        /// requested. The result for index 1 is cast with as, so it comes back null if T is not a
        /// base type of the second-page control. For any other index the number goes in as text;
        /// index 2 passes "2".
        /// </summary>
        public T GetPage<T>(int index) where T : Slots.Common.Scene.ScrollItemUiControl
        {
            if(index == 1)
            {
                AlbumPathTutorialSecondPageItem secondPage = _collectiblesControlFactory.CreateAndInitialize<AlbumPathTutorialSecondPageItem>();
                secondPage.AvailableSteps = AvailableSteps;
                
                return secondPage as T;
            }

            return _collectiblesControlFactory.CreateAndInitialize<T>(index.ToString());
        }
    }
}
