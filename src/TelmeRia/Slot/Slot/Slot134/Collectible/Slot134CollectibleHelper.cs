/*
 * Limits the inherited sticky wild check to the collectible free-spin mode, which is identified by
 * the free-spin mode id.
 */
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon;
using Slots.Common.API.Model.Machine;
using TelmeRia.Slot.Slot.Slot129;

namespace TelmeRia.Slot.Slot.Slot134.Collectible
{
    public class Slot134CollectibleHelper : BaseStickyWildHelper
    {
        public Slot134CollectibleHelper(int stickyWildId)
            : base(stickyWildId)
        {
        }

        public override bool IsActive(SpinResponse response)
        {
            // Both the base sticky condition and collectible mode must hold.
            return base.IsActive(response) && IsCollectibleMode(response);
        }

        public bool IsCollectibleMode(SpinResponse response)
        {
            return Slot134Helper.IsCollectableMinigame(response.freeSpinModeId);
        }
    }
}
