/*
 * Group content for a medal table that reports its central medal and can rewind to the last medal.
 */
using System;
using ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom.GroupByYear;

namespace ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom.Medals
{
    public interface IMedalTableContainer : IGroupContent
    {
        event Action<IMedalContainer> CentralMedalChanged;
        void RewindToLastMedal();
    }
}
