/*
 * One ship's state: its position, its health out of a total, a destroyed flag, a type name, and
 * two long-valued timers, one of them for repair.
 */
namespace Slots.Common.API.Model.BombStrike
{
    public class ShipData
    {
        public ShipCoordinate Coordinate { get; set; }
        public bool Destroyed { get; set; }
        public int Health { get; set; }
        public int Id { get; set; }
        public long TimeLeft { get; set; }
        public long TimeToRepair { get; set; }
        public int TotalHealth { get; set; }
        public string Type { get; set; }
    }
}
