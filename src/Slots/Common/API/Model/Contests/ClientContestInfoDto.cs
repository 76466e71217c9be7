using System.Collections.Generic;

namespace Slots.Common.API.Model.Contests
{
    public class ClientContestInfoDto
    {
        public long jackpot { get; set; }

        /// <summary>
        /// Prize of each place, by zero-based rank.
        /// </summary>
        public List<double> prizes { get; set; }

        /// <summary>
        /// Milliseconds to the contest's end; below zero once it has ended.
        /// </summary>
        public long ttf { get; set; }
    }
}
