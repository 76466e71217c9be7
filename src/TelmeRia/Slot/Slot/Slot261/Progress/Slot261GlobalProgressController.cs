/*
 * Shows the global progress as "value/size" text in the "counter_txt" node. It highlights the
 * counter by posting "anim" to the "counter" node's state machine. Both nodes are looked up on
 * first use.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot261.Progress
{
    public class Slot261GlobalProgressController : ISlot261ProgressController
    {
        private readonly Lazy<ControlNode> _counter;
        private readonly Lazy<AbstractTextRendererNode> _counterText;

        public Slot261GlobalProgressController(ISlotSceneProvider sceneProvider)
        {
            _counter = new Lazy<ControlNode>(()=> sceneProvider.SlotScene.FindById<ControlNode>("counter"));
            _counterText = new Lazy<AbstractTextRendererNode>(()=> sceneProvider.SlotScene.FindById<AbstractTextRendererNode>("counter_txt"));
        }
        
        public void SetProgress(int value, int size)
        {
            // For value 3 and size 10 the text becomes "3/10".
            _counterText.Value.TextRenderer.Text = $"{value}/{size}";
        }

        /// <summary>
        /// No previous value is kept: the text jumps to the new value, and the returned task is
        /// only the highlight animation.
        /// </summary>
        public Task SetProgressAsync(int value, int size, CancellationToken token)
        {
            SetProgress(value, size);
            return HighlightAsync(token);
        }
        
        public Task HighlightAsync(CancellationToken token)
        {
            return _counter.Value.PostStateMachineEventAsync("anim", token);
        }
    }
}
