/*
 * Switches the reel background between its free-spins look and its default look. It does this by
 * posting state-machine events to the scene node "reel_bg_0" when free spins start, are recovered
 * or end.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;
using TelmeRia.Slot.Components;
using FreeSpins = TelmeRia.Core.EventArgs.FreeSpins;

namespace TelmeRia.Slot.Slot.Slot248
{
    class Slot248FreeSpinsComponent : ListenerSlotComponent,
        IListener<FreeSpins.Start>,
        IListener<FreeSpins.Recovery>,
        IListener<FreeSpins.End>
    {
        private AbstractNode _bg;

        public override void Initialize()
        {
            base.Initialize();
            // The node is looked up once here, so every Handle method needs Initialize to have run
            // first.
            _bg = MachineEnvironment.SlotScene.FindById<AbstractNode>("reel_bg_0");
        }

        public void Handle(FreeSpins.Start message)
        {
            _bg.PostStateMachineEvent("fs");
        }

        public void Handle(FreeSpins.End message)
        {
            _bg.PostStateMachineEvent("default");
        }

        public void Handle(FreeSpins.Recovery message)
        {
            // Recovery posts the same "fs" event as Start, so both paths leave the background in
            // one state.
            _bg.PostStateMachineEvent("fs");
        }
    }
}
