/*
 * Visitor with one Visit overload per concrete icon state type; it is the second half of the
 * double dispatch that starts in IBenefitIconState.Accept. Each state's Accept calls
 * visitor.Visit(this), and because this has the concrete static type there, the compiler binds the
 * matching overload. A new state type therefore needs a new overload here, which every
 * implementing visitor must then supply.
 */
using ZALVETIA.Common.UI.Model.BenefitIcons.IconStateModels;

namespace ZALVETIA.Common.Model.BenefitIcons.IconStateModels
{
    public interface IBenefitIconsStateVisitor
    {
        void Visit(CraftingBenefitIconState state);
        void Visit(CollectiblesBenefitIconState state);
        void Visit(HpBenefitIconState state);
        void Visit(MgapBenefitIconState state);
        void Visit(TrsBenefitIconState state);
        void Visit(BoostBenefitIconState state);
        void Visit(ExtraPicksBenefitIconState state);
        void Visit(SkipMIssionCardBenefitIconState state);
        /// <summary>
        /// StampCardBenefitIconState computes IsEnabled from its Status, so a visitor that reads
        /// IsEnabled gets false while Status is null.
        /// </summary>
        void Visit(StampCardBenefitIconState state);
        void Visit(NewExtraPicksBenefitIconState state);
        void Visit(TreatPointsBenefitIconState state);
        void Visit(PetProgressBoostBenefitIconState state);
        void Visit(ExtraBombsBenefitIconState state);
        void Visit(MegaBombBenefitIconState state);
        /// <summary>
        /// MachineFeatureBenefitIconState has no base class in this namespace's files shown here,
        /// but it still needs Accept to call this overload.
        /// </summary>
        void Visit(MachineFeatureBenefitIconState state);
        void Visit(CraftingJokerBoxBenefitIconState state);
        void Visit(WheelBenefitIconState state);
        void Visit(ExpressSuperBonusBenefitIconState state);
        void Visit(ExternalBonusGameBenefitIconState state);
        void Visit(DigitDashBoosterBenefitIconState state);
        void Visit(PetAccessoryBenefitIconState state);
        void Visit(PetWashMeBenefitIconState state);
        void Visit(PalaceScapesBoxBenefitIconState state);
        void Visit(GoldenWheelBenefitIconState state);
        void Visit(GamePassBenefitIconState state);
        void Visit(SnapsBoostersBenefitIconState state);
    }
}
