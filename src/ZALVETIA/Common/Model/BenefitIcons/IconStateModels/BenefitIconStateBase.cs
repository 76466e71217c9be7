/*
 * Base for the icon states: subclasses implement Accept for visitor dispatch, and each state
 * carries a vault feature type and an IsEnabled flag that subclasses may override.
 */
using Slots.Common.FeatureChecker;

namespace ZALVETIA.Common.Model.BenefitIcons.IconStateModels
{
    public abstract class BenefitIconStateBase : IBenefitIconState
    {
        public abstract void Accept(IBenefitIconsStateVisitor visitor);
        
        public FeatureType VaultFeatureType { get; set; }
        public virtual bool IsEnabled { get; set; }
    }
}
