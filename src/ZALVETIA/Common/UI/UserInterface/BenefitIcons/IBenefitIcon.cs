using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;

namespace ZALVETIA.Common.UI.UserInterface.BenefitIcons
{
    /// <summary>
    /// One slot of a benefits icons row: each benefit's state is shown on it by visiting it.
    /// </summary>
    public interface IBenefitIcon : IBenefitIconsStateVisitor
    {
    }
}
