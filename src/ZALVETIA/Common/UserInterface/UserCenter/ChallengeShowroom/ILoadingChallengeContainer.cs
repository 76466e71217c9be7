/*
 * A challenge container with an async initialization step.
 */
using System.Threading.Tasks;

namespace ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom
{
    public interface ILoadingChallengeContainer : IChallengeContainer
    {
        Task InitializeAsync();
    }
}
