/*
 * Holds user profile statistics: the full list, highlights chosen from given ids and a count, a
 * refresh from an untyped object, and clearing.
 */
using System.Collections.Generic;

namespace ZALVETIA.Common.Model.UserCenter.UserProfile
{
    public interface IUserProfileStatisticsProvider
    {
        List<UserProfileStatistics> All { get; }

        List<UserProfileStatistics> GetHighlights(IList<string> availableIds, int count);
        void Refresh(object statisticsObject);
        void Clear();
    }
}
