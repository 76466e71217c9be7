/*
 * Switches the outer background's state machine between a respin look and a normal look when a
 * Lock It Link round starts and ends. The node id and both state names are constructor parameters,
 * with defaults.
 */
namespace TelmeRia.Slot.Slot.Slot190
{
    using TelmeRia.Shared.Slot.Components.LockItLink.Events;
    using TelmeRia.Slot.Components;
    using Monosyne.Ext;
    using ReelsEngine.V2ToV3Migration;
    using Slots.Common;

    public class Slot190RespinBackgroundComponent : ListenerSlotComponent,
        IListener<LockItLinkEvents.Start>,
        IListener<LockItLinkEvents.End>
    {
        private readonly string _respinBgName;
        private readonly string _respinState;
        private readonly string _hideState;
        private Monosyne.Scene.V3.AbstractNode _outerBg;

        public Slot190RespinBackgroundComponent(string respinBgName = "outer_bg", string respinState = "bg_1", string hideState = "bg_0")
        {
            _respinBgName = respinBgName;
            _respinState = respinState;
            _hideState = hideState;
        }

        public override void Initialize()
        {
            base.Initialize();
            // Both handlers use this node, so Initialize must run before any Start or End event
            // arrives.
            _outerBg = this.MachineEnvironment.SlotScene.FindById(_respinBgName);
        }

        public void Handle(LockItLinkEvents.Start message)
        {
            _outerBg.PostStateMachineEvent(_respinState);
        }

        public void Handle(LockItLinkEvents.End message)
        {
            _outerBg.PostStateMachineEvent(_hideState);
        }
    }
}
