/*
 * Holds one reward's type and value, plus optional details that only some types use: chest, box
 * benefit, crafting, treat points and promo code. Each update method changes its field only when
 * the reward's type matches, and ignores the call otherwise.
 */
using ZALVETIA.Common.UI.Model.Reward;
using Newtonsoft.Json.Linq;
using Slots.Common.API.Model.Collectibles;
using Slots.Common.API.Model.Promocodes;
using Slots.Common.API.Model.SkuData;
using Slots.Common.Crafting.Models;

namespace ZALVETIA.Common.UI.Model.Reward
{
    public class RewardInfo
    {
        public RewardType RewardType { get; }
        public double Value { get; private set; }
        public System.Collections.Generic.IList<int> AditionalValues { get; }
        public object RewardResult { get; private set; }
        public ChestInfo ChestInfo { get; private set; }
        public BoxBenefitInfo BoxBenefitInfo { get; private set; }
        public CraftingSkuData CraftingInfo { get; private set; }
        public TreatPointsSkuData TreatPointsSkuData { get; private set; }
        public Promocode PromoCode { get; private set; }
        
        /// <summary>
        /// A JObject payload is deserialized through ToObject. Any other object is cast with as, so
        /// a wrong type returns null rather than throwing, and a null payload returns null.
        /// </summary>
        private T GetSkuData<T>(object skuData) where T : class
        {
            if (skuData == null)
            {
                return null;
            }
        
            var data = skuData as JObject;
            if (data != null)
            {
                return data.ToObject<T>();
            }
        
            return skuData as T;
        }
        
        /// <summary>
        /// Chest info is stored only for collectibles rewards. For any other type the call does
        /// nothing.
        /// </summary>
        public void UpdateRewardInfoData(ChestInfo chestInfo)
        {
            if (RewardType == RewardType.Collectibles)
            {
                ChestInfo = chestInfo;
            }
        }
        
        /// <summary>
        /// Box benefit info is stored only for crafting box rewards.
        /// </summary>
        public void UpdateRewardInfoData(BoxBenefitInfo boxBenefitInfo)
        {
            if (RewardType == RewardType.CraftingBox)
            {
                BoxBenefitInfo = boxBenefitInfo;
            }
        }

        /// <summary>
        /// The value changes only when the given type equals this reward's type. For example,
        /// UpdateValue(5, X) on a reward of type Y leaves Value unchanged.
        /// </summary>
        public void UpdateValue(double value, RewardType rewardType)
        {
            if (RewardType == rewardType)
            {
                Value = value;
            }
        }

        /// <summary>
        /// The promo code is stored only for promo code rewards.
        /// </summary>
        public void UpdateValue(Promocode promoCode)
        {
            if (RewardType == RewardType.PromoCode)
            {
                PromoCode = promoCode;
            }
        }
    }
}
