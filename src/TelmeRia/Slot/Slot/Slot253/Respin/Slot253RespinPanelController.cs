/*
 * Controls the respin panel node and its counter text, both found lazily by overridable names.
 * Show, UpdateCounter and Hide post "show", "update" and "default" to the panel.
 */
using System;
using TelmeRia.Slot.Scene;
using Monosyne.Scene.V3;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot253.Respin
{
    internal class Slot253RespinPanelController : IRespinPanelController
    {
        private readonly Lazy<ControlNode> _panel;

        private readonly Lazy<AbstractTextRendererNode> _counter;

        /// <summary>
        /// Virtual names are read only when the lazy lookups first run, so overrides apply then.
        /// </summary>
        protected virtual string PanelName => "respin_panel";

        protected virtual string CounterName => "respin_count";

        public Slot253RespinPanelController(ISlotSceneProvider slotSceneProvider)
        {
            _panel = new Lazy<ControlNode>(() => slotSceneProvider.SlotScene.FindById<ControlNode>(PanelName));
            // The counter is searched inside the panel, so resolving it resolves the panel first.
            _counter = new Lazy<AbstractTextRendererNode>(() => _panel.Value.FindById<AbstractTextRendererNode>(CounterName));
        }

        public void Show()
        {
            _panel.Value.PostStateMachineEvent("show");
        }

        public void UpdateCounter(int value)
        {
            // Text is set before the "update" event, so the panel's update state sees the new
            // value.
            _counter.Value.TextRenderer.Text = value.ToString();
            _panel.Value.PostStateMachineEvent("update");
        }
        
        public void Hide()
        {
            _panel.Value.PostStateMachineEvent("default");
        }
    }
}
