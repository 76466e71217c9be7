/*
 * Adapts a scene node to the idle-animation queue: starting idle posts an "idle" state-machine
 * event to the node, and stopping has no effect.
 */
using Slots.Common.UI;
using Monosyne.Scene.V3;
using Monosyne.Ext;

namespace TelmeRia.Minigame.MiniGame200
{
    internal class HatIdleStateItem : IIdleStatedItem
    {
        private readonly AbstractNode _item;

        public HatIdleStateItem(AbstractNode item)
        {
            _item = item;
        }

        public void StartIdleState()
        {
            _item.PostStateMachineEvent("idle");
        }

        public void StopIdleState()
        {
        }
    }
}
