namespace Slots.Common.Machines
{
    /// <summary>
    /// A progressive bonus of a machine: the bonus id within the machine's chain of bonuses.
    /// </summary>
    public class ProgressiveBonus
    {
        public ProgressiveBonus(int machineId, int bonusId = 0)
        {
            MachineId = machineId;
            BonusId = bonusId;
        }

        public int MachineId { get; }

        public int BonusId { get; }
    }
}
