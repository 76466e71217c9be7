namespace Slots.Common.API.Model.Contests
{
    public class ContestUserInfoDto
    {
        public int Rank { get; set; }
    }
}
