/*
 * One contest in a list: its name, sub-contest id, game subtype ids with one more used for the
 * logo, a jackpot as double, duration, Ttf and an eligibility flag.
 */
using System.Collections.Generic;

namespace Slots.Common.API.Model.Contests
{
    public class ContestListEntity
    {
        public long Duration { get; set; }
        public List<int> GameSubtypeId { get; set; }
        public double Jackpot { get; set; }
        public int LogoGameSubTypeId { get; set; }
        public string Name { get; set; }
        public bool PassedEligibilityThreshold { get; set; }
        public int SubContestId { get; set; }
        public long Ttf { get; set; }
    }
}
