/*
 * Holds a contest the user takes part in. The duration is fixed at construction, and the rank,
 * prize, timing and server responses are set afterwards.
 */
using Slots.Common.API.Model.Contests;

namespace ZALVETIA.Common.Model.Contests
{
    public class EnvolvedContest
    {
        public double TimeToFinish { get; set; }
        public long Duration { get; }
        public int Rank { get; set; }
        public double Prize { get; set; }
        public int ContestId { get; set; }
        public int PrizesCount { get; set; }
        /// <summary>
        /// Reads through ListInfo, so ListInfo and its ContestListEntity must be set before this is
        /// used.
        /// </summary>
        public int GameSubTypeId => ListInfo.ContestListEntity.LogoGameSubTypeId;
        public ContestUserListResponse ListInfo { get; set; }
        public ContestInfoResponse Info { get; set; }

        public EnvolvedContest(long duration) => 
            Duration = duration;
    }
}
