/*
 * Modifier that runs only when its condition accepts the response and then replaces every cell of
 * the initial reels with an independently drawn random icon from the configured regular icon ids.
 */
using System.Collections.Generic;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon.Slot252;

namespace TelmeRia.Slot.Slot.Slot252.ResponseProvider.InitialReelsModifiers.Modifiers
{
    public class Slot252RegularInitialReelsModifier : Slot252InitialReelsModifierBase
    {
        private readonly Slot252Config _config;

        public Slot252RegularInitialReelsModifier(Slot252Config config,
            ICondition<SpinResponse> canRunCondition) : base(canRunCondition)
        {
            _config = config;
        }

        public override void Modify(List<List<int>> reels)
        {
            ReplaceRegularReels(reels, _config.Regular.RegularIconsIds);
        }
    }
}
