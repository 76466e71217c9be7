/*
 * Property bag that describes which benefits a page offers: flags, amounts, package ids and one
 * SKU data object per benefit kind. It is the input of
 * IBenefitIconsController.SetBenefitIconsStateAsync. Every member is a plain auto-property with no
 * validation, so reference members stay null and numbers stay zero until a caller sets them.
 */
using ZALVETIA.Common.UI.Model.BenefitIcons;
using ZALVETIA.Common.UI.UserInterface.Popups.StampCard;
using Slots.Common.API.Model.SkuData;

namespace ZALVETIA.Common.Model.BenefitIcons
{
    public class BenefitIconsStateParams
    {
        /// <summary>
        /// PpBGv1: id of current PP, for use with FeatureManager
        /// </summary>
        public int PageId { get; set; }

        public bool IsPersonalOffer { get; set; }
        public double PurchaseAmount { get; set; }
        /// <summary>
        /// Picks one BenefitIconPageType value; being an enum, it defaults to PersonalOffer, the
        /// first member.
        /// </summary>
        public BenefitIconPageType PageType { get; set; }
        public bool IsMgapEnabled { get; set; }
        public bool IsDepositBox { get; set; }
        /// <summary>
        /// Same type as StampCardBenefitIconState.Status, whose Available flag decides whether that
        /// icon counts as enabled.
        /// </summary>
        public StampCardBenefitStatus StampCardStatus { get; set; }
        /// <summary>
        /// Int, the same type as ExtraPicksBenefitIconState.PicksAmount.
        /// </summary>
        public int ExtraPicksAmount { get; set; }
        public NewExtraPicksSkuData NewExtraPicksData { get; set; }
        /// <summary>
        /// Int, the same type as SkipMIssionCardBenefitIconState.SkipCardAmount.
        /// </summary>
        public int SkipMissionCardAmount { get; set; }
        public int CollectiblesPackageId { get; set; }
        /// <summary>
        /// Long, while CollectiblesPackageId above is an int.
        /// </summary>
        public long CraftingPackageId { get; set; }
        public JokerChestSkuData JokerChestSkuData { get; set; }
        public bool IsMoreInfoEnabled{ get; set; }
        public MoreInfoType MoreInfoType { get; set; }
        public bool SkipSecondaryBenefits { get; set; }
        public TreatPointsSkuData TreatPointsSkuData { get; set; }
        public PetProgressBoostSkuData PetProgressBoostSkuData { get; set; }
        public CraftingJokerBoxSkuData CraftingJokerBoxSkuData { get; set; }
        /// <summary>
        /// Int here, while ExtraBombsBenefitIconState.Amount and MegaBombBenefitIconState.Amount
        /// are long, so copying the value widens it without loss.
        /// </summary>
        public int ExtraBombsAmount { get; set; }
        public int MegaBombsAmount { get; set; }
        public WheelSkuData WheelSkuData { get; set; }
        public ExpressSuperBonusSkuData ExpressSuperBonusSkuData { get; set; }
        public ExternalBonusGameSkuData ExternalBonusGameSkuData { get; set; }
        public DigitDashBoosterSkuData DigitDashBoosterSkuData { get; set; }
        public CashbackSkuData CashbackSkuData { get; set; }
        public PalaceScapesBoxSkuData PalaceScapesBoxSkuData { get; set; }
        public bool HasGoldenWheelReward { get; set; }
        public GamePassSkuData GamePassSkuData { get; set; }
        /// <summary>
        /// Long, matching SnapsBoostersBenefitIconState.BoostersAmount.
        /// </summary>
        public long SnapsBoostersAmount { get; set; }
    }
}
