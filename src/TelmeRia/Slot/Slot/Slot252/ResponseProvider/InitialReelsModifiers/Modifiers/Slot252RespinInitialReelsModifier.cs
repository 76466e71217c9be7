/*
 * Modifier that runs only when its condition accepts the response and then fills every initial
 * reel cell with the configured empty icon. It passes a one-element list to ReplaceRegularReels,
 * so each random pick returns that id.
 */
using System.Collections.Generic;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.SlotCommon.Slot252;

namespace TelmeRia.Slot.Slot.Slot252.ResponseProvider.InitialReelsModifiers.Modifiers
{
    public class Slot252RespinInitialReelsModifier : Slot252InitialReelsModifierBase
    {
        private readonly Slot252Config _config;

        public Slot252RespinInitialReelsModifier(Slot252Config config,
            ICondition<SpinResponse> canRunCondition) : base(canRunCondition)
        {
            _config = config;
        }

        public override void Modify(List<List<int>> reels)
        {
            ReplaceRegularReels(reels, new List<int> {_config.Respins.EmptyIconId});
        }
    }
}
