/*
 * A listed contest paired with a rank.
 */
namespace Slots.Common.API.Model.Contests
{
    public class ContestUserListResponse
    {
        public ContestListEntity ContestListEntity { get; set; }
        public int Rank { get; set; }
    }
}
