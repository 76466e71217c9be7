namespace Slots.Common.API.Model.Contests
{
    public static class ContestInfoResponseExtensions
    {
        /// <summary>
        /// The prize of the given zero-based rank; 0 with no contest info or for a rank with no prize.
        /// </summary>
        public static double GetPrize(this ContestInfoResponse info, int rank)
        {
            var prizes = info?.ClientContestInfoDto?.prizes;
            if (prizes == null || rank < 0 || rank >= prizes.Count)
            {
                return 0;
            }

            return prizes[rank];
        }
    }
}
