/*
 * Popup layout that adds auto-close settings to PopupV3Layout: when given an AutoCloseBehavior,
 * SetupBehavior copies the close delay and the close-by-touch flag into it. The defaults are ten
 * seconds and true, and a subclass changes them by overriding the two virtual properties.
 */
using System;
using ZALVETIA.Common.UI.Model.SceneBehaviors;
using Slots.Common.Screen;
using ZALVETIA.Common.UserInterface.Popups;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.Popups {
    public class AutoClosePopupV3Layout<T> : PopupV3Layout<T>, ISceneBehaviorTarget<AutoCloseBehavior> {
        protected virtual TimeSpan AutoCloseTime
        {
            get
            {
                return TimeSpan.FromSeconds(10);
            }
        }
        protected virtual bool IsCloseByTouch
        {
            get
            {
                return true;
            }
        }

        protected AutoClosePopupV3Layout(ContainerNode node) : base(node) {
        }

        public void SetupBehavior(AutoCloseBehavior behavior) {
            behavior.AutoCloseTime = AutoCloseTime;
            behavior.IsCloseByTouch = IsCloseByTouch;
        }
    }
}
