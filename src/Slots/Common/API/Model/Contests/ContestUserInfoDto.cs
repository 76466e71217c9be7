namespace Slots.Common.API.Model.Contests
{
    /// <summary>
    /// A player's standing in a contest: place, score and the name shown.
    /// </summary>
    public class ContestUserInfoDto
    {
        public int Rank { get; set; }
        public double Value { get; set; }
        public string FirstName { get; set; }
    }
}
