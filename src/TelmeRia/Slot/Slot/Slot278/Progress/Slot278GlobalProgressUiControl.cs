/*
 * Drives an overall progress display node. The constructor resolves "progress_text_states",
 * "value_txt" and "size_txt" under it, so those children must exist before construction. The
 * methods only post state machine events or write numbers: show or dimmed, text enabled or
 * disabled, the value and size numbers, and an awaitable "anim" highlight.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot278.Progress
{
    public class Slot278GlobalProgressUiControl
    {
        private readonly ControlNode _progressNode;
        private readonly ControlNode _progressTextStates;
        private readonly AbstractTextRendererNode _progressText;
        private readonly AbstractTextRendererNode _progressSizeText;
        
        public Slot278GlobalProgressUiControl(ControlNode progressNode)
        {
            _progressNode = progressNode;
            _progressTextStates = progressNode.FindById<ControlNode>("progress_text_states");
            _progressText = _progressTextStates.FindById<AbstractTextRendererNode>("value_txt");
            _progressSizeText = _progressTextStates.FindById<AbstractTextRendererNode>("size_txt");
        }

        public void SetDimmed(bool isDimmed)
        {
            // The flag is inverted here, so false posts "show" and true posts "dimmed".
            _progressNode.PostStateMachineEvent(!isDimmed ? "show" : "dimmed");
        }
        
        public void SetProgressTextEnabled(bool isEnabled)
        {
            _progressTextStates.PostStateMachineEvent(isEnabled ? "enabled" : "disabled");
        }
        
        public void SetProgress(int value, int size)
        {
            // Writes raw numbers to the renderers, and neither text triggers a state change.
            _progressText.TextRenderer.Number = value;
            _progressSizeText.TextRenderer.Number = size;
        }

        public Task HighlightAsync(CancellationToken token) {
            // Completes when the "anim" event finishes, or earlier if the token is cancelled.
            return _progressTextStates.PostStateMachineEventAsync("anim", token).WithCancellation(token);
        }
    }
}
