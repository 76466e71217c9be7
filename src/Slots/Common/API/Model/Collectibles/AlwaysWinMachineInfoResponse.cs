/*
 * A machine's availability: its id, whether it is available, a countdown and a spin count.
 */
namespace Slots.Common.API.Model.Collectibles
{
    public class AlwaysWinMachineInfoResponse
    {
        public long Countdown { get; set; }
        public bool MachineAvailable { get; set; }
        public int MachineId { get; set; }
        public int SpinsCount { get; set; }
    }
}
