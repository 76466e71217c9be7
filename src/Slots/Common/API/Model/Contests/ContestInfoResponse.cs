/*
 * Contest details with a list of high scores and a separate user entry, both typed as
 * ContestUserInfoDto.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Contests
{
    public class ContestInfoResponse
    {
        public ClientContestInfoDto ClientContestInfoDto { get; set; }
        public List<ContestUserInfoDto> HighScores { get; set; }
        public ContestUserInfoDto UserInfoDto { get; set; }
    }
}
