/*
 * Adds the tower id and per-level multipliers to the base level index, both read from the server's
 * progressive state.
 */
using System.Collections.Generic;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot159.Towers
{
    public class Slot159TowerInitData : Slot159BaseTowerData
    {
        public int Id { get; }
        public IList<double> Multipliers { get; }

        public Slot159TowerInitData(ProgressiveState state) : base(state)
        {
            Id = state.id;
            Multipliers = GetMultipliers(state);
        }

        /// <summary>
        /// Multipliers are running sums of the checkpoint values, and null or empty values are
        /// skipped. For example, values 1, empty, 2 and 3 give 1, 3 and 6, so each level's
        /// multiplier includes every level below it.
        /// </summary>
        private IList<double> GetMultipliers(ProgressiveState state)
        {
            var multipliers = new List<double>();
            double multiplier = 0;
            
            foreach (var checkpoint in state.checkpoints)
            {
                if (string.IsNullOrEmpty(checkpoint.value))
                {
                    continue;
                }

                var value = checkpoint.ValueAsDouble();
                multiplier += value;
                
                multipliers.Add(multiplier);
            }
            
            return multipliers;
        }
    }
}
