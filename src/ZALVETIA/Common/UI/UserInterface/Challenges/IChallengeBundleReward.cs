/*
 * Bundle reward read out as a caller-chosen type T through GetReward.
 */
namespace ZALVETIA.Common.UI.UserInterface.Challenges
{
    public interface IChallengeBundleReward
    {
        T GetReward<T>();
    }
}
