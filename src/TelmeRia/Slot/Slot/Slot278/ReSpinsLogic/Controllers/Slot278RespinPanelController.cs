/*
 * Controls the respin panel by resolving its node and two texts lazily on first use. Because the
 * lookups run after construction, overrides of the virtual names take effect. The counter text is
 * the child named by CounterName, while the maximum count text is always "value_txt".
 */
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot253.Respin;
using Monosyne.Ext;
using System;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Controllers {
    public class Slot278RespinPanelController : IRespinPanelController {
        private readonly Lazy<ControlNode> _panel;
        private readonly Lazy<AbstractTextRendererNode> _counter;
        private readonly Lazy<AbstractTextRendererNode> _maxCount;
        
        /// <summary>
        /// A subclass can override these to bind another panel or counter child.
        /// </summary>
        protected virtual string PanelName => "respin_panel";
        protected virtual string CounterName => "size_txt";
        
        public Slot278RespinPanelController(ISlotSceneProvider slotSceneProvider)
        {
            _panel = new Lazy<ControlNode>(() => slotSceneProvider.SlotScene.FindById<ControlNode>(PanelName));
            _counter = new Lazy<AbstractTextRendererNode>(() => _panel.Value.FindById<AbstractTextRendererNode>(CounterName));
            _maxCount = new Lazy<AbstractTextRendererNode>(() => _panel.Value.FindById<AbstractTextRendererNode>("value_txt"));
        }
        
        public void Show()
        {
            _panel.Value.PostStateMachineEvent("show");
        }
        
        public void UpdateCounter(int value)
        {
            // Changes only the text and posts no state event.
            _counter.Value.TextRenderer.Text = value.ToString();
        }
        
        public void UpdateMaxCount(int value)
        {
            _maxCount.Value.TextRenderer.Text = value.ToString();
            // The "update" event is posted after the new text is set.
            _panel.Value.PostStateMachineEvent("update");
        }
        
        public void UpdateWithoutAnimation(int value)
        {
            // Same text change as UpdateMaxCount, without posting "update".
            _maxCount.Value.TextRenderer.Text = value.ToString();
        }
        
        public void Hide()
        {
            _panel.Value.PostStateMachineEvent("hide");
        }
    }
}
