/*
 * Switches one scene node between a high-bet and a low-bet panel state. The node is looked up on
 * first use and then cached, and each call posts one of two state machine events chosen by the
 * flag.
 */
using System;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using TelmeRia.Slot.Scene;

namespace TelmeRia.Slot.Slot.Slot268.Jackpot
{
    public class Slot268JackpotIndicatorSwitcher
    {
        private readonly Lazy<AbstractNode> _jackpotIndicator;

        public Slot268JackpotIndicatorSwitcher(ISlotSceneProvider sceneProvider)
        {
            _jackpotIndicator = new Lazy<AbstractNode>(() => sceneProvider.SlotScene.FindById<AbstractNode>("feature_bet_popup"));
        }

        public void EnableJackpotIndicator(bool isEnable)
        {
            _jackpotIndicator.Value.PostStateMachineEvent(isEnable ? "bet_high_panel" : "bet_low_panel");
        }
    }
}
