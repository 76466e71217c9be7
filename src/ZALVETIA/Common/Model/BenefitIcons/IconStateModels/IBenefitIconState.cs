/*
 * Icon state contract: each implementation accepts a visitor for per-type handling.
 */
namespace ZALVETIA.Common.Model.BenefitIcons.IconStateModels
{
    public interface IBenefitIconState
    {
        void Accept(IBenefitIconsStateVisitor visitor);
    }
}
