/*
 * Post-processes each converted spin result so that a filler entry of id 15 directly next to a
 * long icon takes that icon's id, letting the long icon cover its neighbouring cell. If positions
 * 1 and 2 both hold 15 after a long icon at position 0, they are shielded with a temporary -15
 * marker during both filling passes and restored afterwards.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI.Providers;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot52
{
    public class Slot52SpinResponseProvider : SpinResponseProvider
    {
        private readonly List<int> _longIconsIds = new List<int>
        {
            3,
            4,
            5,
            6,
            7,
            13,
            14,
            16,
            17,
            18,
            19,
            25
        };
        
        public override SpinResponse ConvertObject(SpinGameResponse obj)
        {
            var spinResponse = base.ConvertObject(obj);
            for (int i = 0; i < spinResponse.ViewReels.Count; i++)
            {
                var reel = spinResponse.ViewReels[i];
                // Example: [3,15,15,7] is marked as [3,-15,-15,7] and ends unchanged. Without the
                // marker, the later pass would copy 3 into position 1 and give [3,3,15,7].
                if (reel[1] == 15 && reel[2] == 15 && _longIconsIds.Contains(reel[0]))
                {
                    reel[1] = -15;
                    reel[2] = -15;
                }

                for (int j = 1; j < reel.Count - 1; j++)
                {
                    if (reel[j - 1] == 15 && _longIconsIds.Contains(reel[j]))
                    {
                        reel[j - 1] = reel[j];
                    }
                }

                for (int j = reel.Count - 2; j >= 0; j--)
                {
                    if (reel[j + 1] == 15 && _longIconsIds.Contains(reel[j]))
                    {
                        reel[j + 1] = reel[j];
                    }
                }

                if (reel[1] == -15 && reel[2] == -15)
                {
                    reel[1] = 15;
                    reel[2] = 15;
                }
            }

            return spinResponse;
        }
    }
}
