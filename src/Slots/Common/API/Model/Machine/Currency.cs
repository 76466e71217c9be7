/*
 * Holds one currency's integer balance, tagged by a string type.
 */
namespace Slots.Common.API.Model.Machine
{
    public class Currency
    {
        public int balance { get; set; }
        public string type { get; set; }
    }
}
