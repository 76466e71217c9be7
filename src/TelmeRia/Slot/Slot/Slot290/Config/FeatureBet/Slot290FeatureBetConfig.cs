/*
 * Supplies Slot290 feature-bet indicator settings through three interfaces: the enabled nudging
 * feature-bet id, the indicator and button node names, and the animation state names used to
 * activate and deactivate.
 */
using TelmeRia.Shared.Slot.SlotCommon.Slot273.Switcher;

namespace TelmeRia.Slot.Slot.Slot290.Config.FeatureBet
{
    public class Slot290FeatureBetConfig : ISlot273FeatureBetIndicatorConfig, ISlot273IndicatorStatesConfig, ISlot290IndicatorButtonConfig
    {
        public int EnabledNudgingFeatureBetId { get; set; } = 1;
        public string IndicatorNodeName { get; set; } = "feature_bet_states";
        public string IndicatorButtonNodeName { get; set; } = "feature_bet_btn";
        public string Activate { get; set; } = "active_anim";
        public string Deactivate { get; set; } = "default";
    }
}
