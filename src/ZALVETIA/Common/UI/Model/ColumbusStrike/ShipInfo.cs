/*
 * Builds a ship's state from server data: its id, parsed type, board position, health and timers.
 * Relative millisecond timers are kept as TimeSpans, and an absolute end time is computed from
 * now. Later shots update only the health and destroyed state.
 */
using System;
using Monosyne;
using Monosyne.Ext;
using Slots.Common.API.Model.BombStrike;

namespace ZALVETIA.Common.UI.Model.ColumbusStrike
{
    public class ShipInfo
    {
        public int Id { get; }
        public ShipType Type { get; }
        public Vector2D Position { get; }
        public int Health { get; private set; }
        public int TotalHealth { get; }
        public DateTime CalculatedEndTime { get; }
        public TimeSpan TimeToRepair { get; }
        public bool IsDestroyed { get; private set; }
        public bool IsDamaged => Health < TotalHealth;
        public TimeSpan TimeLeft { get; }

        public ShipInfo(ShipData shipData)
        {
            Id = shipData.Id;
            // ShipType.Small is passed to ParseValuedEnum along with the raw type value.
            Type = shipData.Type.ParseValuedEnum(ShipType.Small);
            Position = new Vector2D(shipData.Coordinate.X, shipData.Coordinate.Y);
            Health = shipData.Health;
            TotalHealth = shipData.TotalHealth;
            TimeToRepair = TimeSpan.FromMilliseconds(shipData.TimeToRepair);
            TimeLeft = TimeSpan.FromMilliseconds(shipData.TimeLeft);
            // Only an exact zero gives MinValue; 5000 gives now plus five seconds, and a negative
            // value would give a time already in the past.
            CalculatedEndTime = shipData.TimeLeft != 0 ? DateTime.UtcNow + TimeLeft : DateTime.MinValue;
            IsDestroyed = shipData.Destroyed;
        }

        /// <summary>
        /// Takes health from the shot and marks the ship destroyed exactly when that health is 0;
        /// the repair time and end time stay unchanged.
        /// </summary>
        public void UpdateShipInfo(BombStrikeShotInfo shotInfo)
        {
            Health = shotInfo.Health;
            IsDestroyed = shotInfo.Health == 0;
        }
    }
}
