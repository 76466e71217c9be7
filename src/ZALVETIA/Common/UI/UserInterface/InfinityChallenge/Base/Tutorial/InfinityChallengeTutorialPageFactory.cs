/*
 * Supplies tutorial scroll pages by asking whichever board factory the resolver currently holds,
 * passing along the chest icon last set through SetChestInfo.
 */
using ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Scene;
using Monosyne.Scene.V3;
using Slots.Common.Scene;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.Tutorial
{
    public class InfinityChallengeTutorialPageFactory : ITutorialPageFactory
    {
        private readonly BoardGameUiControlFactoryResolver _uiControlFactoryResolver;
        /// <summary>
        /// Stays null until SetChestInfo is called, so pages requested before that receive a null
        /// icon.
        /// </summary>
        private LayoutElementUiControlBase _chestIcon;
        public InfinityChallengeTutorialPageFactory(BoardGameUiControlFactoryResolver uiControlFactoryResolver)
        {
            _uiControlFactoryResolver = uiControlFactoryResolver;
        }

        public T GetPage<T>(int index) where T : ScrollItemUiControl
        {
            // The resolver's factory is read on every call, so pages follow a factory switch. The
            // as cast yields null when the returned item is not a T.
            return _uiControlFactoryResolver.InfinityUiControlFactory.InfinityChallengeTutorialItem(index, _chestIcon) as T;
        }

        public void SetChestInfo(LayoutElementUiControlBase chestIcon)
        {
            _chestIcon = chestIcon;
        }
    }
}
