/*
 * A ship's position as two plain integers, X and Y.
 */
namespace Slots.Common.API.Model.BombStrike
{
    public class ShipCoordinate
    {
        public int X { get; set; }
        public int Y { get; set; }
    }
}
