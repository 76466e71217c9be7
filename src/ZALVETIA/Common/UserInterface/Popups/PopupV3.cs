/*
 * Adds the centering and orientation-change behavior targets to the shared PopupV3Base logic. It
 * is marked obsolete in favour of PopupV3Layout.
 */
using System;
using Slots.Common;
using Slots.Common.Navigation;
using Slots.Common.Screen;
using Slots.Common.StagesBase;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UserInterface.Popups
{
    [Obsolete("Use PopupV3Layout instead")]
    public class PopupV3<T> : PopupV3Base<T>,
        ISceneBehaviorTarget<CenterOnScreenBehavior>,
        ISceneBehaviorTarget<ChangeOrientationBehavior>
    {
        protected PopupV3(ContainerNode node)
            : base(node)
        {
        }
    }
}
