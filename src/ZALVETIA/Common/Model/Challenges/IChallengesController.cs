/*
 * Contract for the challenges controller. It exposes a data provider, raises events when challenge
 * info or group state changes, and offers async refreshes and per-group feature checks.
 */
using System;
using System.Threading.Tasks;
using Slots.Common.API.Model.Challenges;
using ZALVETIA.Common.Model.Challenges.Features;

namespace ZALVETIA.Common.Model.Challenges
{
    public interface IChallengesController
    {
        event Action ChallengeInfoUpdated;
        event Action ChallengesGroupStateChanged;

        IChallengesDataProvider ChallengesDataProvider { get; }
        bool IsFeatureEnabled { get; }

        /// <summary>
        /// The group defaults to ChallengesGroup.All, so a call without arguments asks for every
        /// group.
        /// </summary>
        Task UpdateChallengesInfoAsync(ChallengesGroup challengesGroup = ChallengesGroup.All);
        Task GetChallengesStatusByGroup(ChallengesGroup challengeGroup);
        void Initialize();
        void UpdateUserBalance(long coinsAmount);
        bool IsFeatureEnabledByChallengeGroup(ChallengesGroup challengesGroup);
        bool IsSpecificFeatureEnabledByChallengeGroup(ChallengesFeature feature, ChallengesGroup challengesGroup);
    }
}
