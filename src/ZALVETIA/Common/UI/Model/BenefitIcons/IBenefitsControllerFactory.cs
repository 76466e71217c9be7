/*
 * Creates IBenefitsController instances. The generic overloads need a control type that is both a
 * UiControl and an IBenefitsUiControl, one of them also taking a tag; the parameterless overload
 * takes no type.
 */
using Slots.Common.Screen;
using ZALVETIA.Common.Model.BenefitIcons;
using ZALVETIA.Common.UI.UserInterface.BenefitIcons;

namespace ZALVETIA.Common.UI.Model.BenefitIcons
{
    public interface IBenefitsControllerFactory
    {
        IBenefitsController CreateController<T>(string tag) where T : UiControl, IBenefitsUiControl;
        IBenefitsController CreateController<T>() where T : UiControl, IBenefitsUiControl;

        IBenefitsController CreateController();
    }
}
