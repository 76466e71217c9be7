/*
 * Creates tutorial pages by asking the UI control factory for a control of the page type, keyed by
 * the index as text, so index 2 asks for "2".
 */
using Slots.Common.Scene;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups {
    public class TutorialPageFactory : ITutorialPageFactory {
        protected readonly IUiControlFactory UiControlFactory;

        public TutorialPageFactory(IUiControlFactory uiControlFactory) {
            UiControlFactory = uiControlFactory;
        }

        public virtual TPage GetPage<TPage>(int index) where TPage : ScrollItemUiControl {
            return UiControlFactory.CreateAndInitialize<TPage>(index.ToString());
        }
    }
}
