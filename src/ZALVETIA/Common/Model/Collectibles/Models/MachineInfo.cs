/*
 * Copies the state of an always-win machine from a server response. With no response, every field
 * keeps its default, so the machine reads as unavailable with id 0, no spins and no countdown.
 */
using Slots.Common.API.Model.Collectibles;

namespace ZALVETIA.Common.Model.Collectibles.Models
{
    public class MachineInfo
    {
        public int MachineId { get; }
        public bool MachineAvailable { get; }
        public int SpinsCount { get; }
        public long Countdown { get; }

        public MachineInfo(AlwaysWinMachineInfoResponse response = null)
        {
            if (response == null)
            {
                return;
            }

            MachineId = response.MachineId;
            MachineAvailable = response.MachineAvailable;
            SpinsCount = response.SpinsCount;
            Countdown = response.Countdown;
        }
    }
}
