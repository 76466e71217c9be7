namespace Slots.Common.API.Model.Contests
{
    public class ClientContestInfoDto
    {
        public double jackpot { get; set; }
    }
}
