/*
 * Fills the initial reels for free spins. Regular reels get regular icon ids, and the giant reel
 * area gets the giant free-spin icon ids, with one randomly chosen regular icon id passed as the
 * last argument.
 */
using System.Collections.Generic;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon.Slot252;
using Monosyne.Ext.Utils;

namespace TelmeRia.Slot.Slot.Slot252.ResponseProvider.InitialReelsModifiers.Modifiers
{
    public class Slot252FreeSpinInitialReelsModifier : Slot252InitialReelsModifierBase
    {
        private readonly Slot252Config _config;

        public Slot252FreeSpinInitialReelsModifier(Slot252Config config, ICondition<SpinResponse> canRunCondition)
            : base(canRunCondition)
        {
            _config = config;
        }

        public override void Modify(List<List<int>> reels)
        {
            ReplaceRegularReels(reels, _config.Regular.RegularIconsIds);
            // The giant reel bounds come from the Respins section of the config. A new random
            // regular icon is picked on every call, so repeated starts can differ.
            ReplaceGiantReels(reels, _config.Respins.GiantReelBounds, _config.Regular.GiantFreeSpinsIconIds.ToList(),
                              _config.Regular.RegularIconsIds.RandomElement());
        }
    }
}
