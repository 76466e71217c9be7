/*
 * One score, held as a double and labelled by a type string.
 */
namespace Slots.Common.API.Model.Challenges
{
    public class ScoresData
    {
        public double Score { get; set; }
        public string Type { get; set; }
    }
}
