/*
 * Holds one bonus game entry as four integer fields, including progress toward opening it.
 */
namespace Slots.Common.API.Model.Machine
{
    public class BonusGameInfo
    {
        public int availableFromlevel { get; set; }
        public int id { get; set; }
        public int termToOpen { get; set; }
        public int userProgress { get; set; }
    }
}
