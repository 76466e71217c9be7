/*
 * Wraps a server reward for display. A null reward or missing badge URLs become zero or empty
 * values, and the promo multiplier is kept apart from the base coin amount.
 */
using ZALVETIA.Common.UI.UserInterface.Challenges;
using Slots.Common.API.Model.Challenges;
using Slots.Common.API.Model.Collectibles;

namespace ZALVETIA.Common.Model.Challenges
{
    public class ChallengeReward
    {
        private double _coins;

        public int CollectiblesPackageId { get; }
        public ChestInfo ChestInfo { get; }
        public int PromoMultiplier { get; }

        /// <summary>
        /// A multiplier of 0 means no promo: 1000 coins stay 1000 with multiplier 0 and become 3000
        /// with multiplier 3.
        /// </summary>
        public double Coins => PromoMultiplier != default ? _coins * PromoMultiplier : _coins;

        public double LegacyPoint { get; }

        public string BadgeUrl { get; }

        public string BadgeUrlMedium { get; }

        public string BadgeUrlLarge { get; }

        public long TicketPackageId { get; }

        public long BundleId { get; }

        public IChallengeBundleReward BundleReward { get; private set; }

        public ChallengeReward(Reward reward, int promoMultiplier, ChestInfo chestInfo)
        {
            _coins = reward?.coins ?? default; 
            BundleId = reward?.bundle_id ?? default;
            PromoMultiplier = promoMultiplier;
            LegacyPoint = reward?.legacy_points ?? default;
            BadgeUrl = reward?.badge_image_url ?? string.Empty;
            BadgeUrlMedium = reward?.badge_image_url_medium ?? string.Empty;
            BadgeUrlLarge = reward?.badge_image_url_large ?? string.Empty;
            CollectiblesPackageId = reward?.collectibles_package_id ?? default;
            TicketPackageId = reward?.ticket_package_id ?? default;
            ChestInfo = chestInfo;
        }

        /// <summary>
        /// The constructor leaves the bundle reward null, so it can only be attached here
        /// afterwards.
        /// </summary>
        public void UpdateBundleReward(IChallengeBundleReward reward) => BundleReward = reward;
    }
}
