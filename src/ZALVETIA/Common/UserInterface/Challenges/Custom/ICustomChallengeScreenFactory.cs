/*
 * Creates custom challenge screens asynchronously: an indicator screen for a challenge info in an
 * indicator mode, and an info popup for an asset id.
 */
using System.Threading.Tasks;
using ZALVETIA.Common.Model.Challenges;
using ZALVETIA.Common.UI.UserInterface.Challenges;
using ZALVETIA.Common.UI.UserInterface.Challenges.Custom;

namespace ZALVETIA.Common.UserInterface.Challenges.Custom
{
    public interface ICustomChallengeScreenFactory
    {
        Task<CustomChallengeIndicatorScreen> CustomChallengeIndicatorScreen(ChallengeInfo challengeInfo, IndicatorMode indicatorMode);

        Task<CustomChallengeInfoPopup> CustomChallengeInfoPopup(long assetId);
    }
}
