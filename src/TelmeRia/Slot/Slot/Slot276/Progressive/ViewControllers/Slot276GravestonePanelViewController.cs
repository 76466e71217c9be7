/*
 * Drives the state machine of the scene node "feature_{panelId}" by posting "step_N" events. Only
 * the final step can be awaited. For example, with MaxProgressSize 5, SetProgressAsync(3) posts
 * "step_3" and returns a completed task at once, while SetProgressAsync(5) returns the event's own
 * task, so the caller waits for that animation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Scene.V3;
using static Monosyne.Ext.NodeExtensions;

namespace TelmeRia.Slot.Slot.Slot276.Progressive.ViewControllers
{
    
    public class Slot276GravestonePanelViewController
    {
        private readonly Lazy<ControlNode> _gravestonePanel;
        
        private readonly ISlot276ProgressiveConfig _progressiveConfig;
        public Slot276GravestonePanelViewController(
            int panelId,
            ISlot276ProgressiveConfig progressiveConfig,
            ISlotSceneProvider sceneProvider)
        {
            _progressiveConfig = progressiveConfig;
            // The node is found on first use, so the scene must be loaded before any call.
            _gravestonePanel = new Lazy<ControlNode>(() => 
                sceneProvider.SlotScene.FindById<ControlNode>($@"feature_{panelId}"));
        }
        
        public void SetProgress(int progress)
        {
            _gravestonePanel.Value.PostStateMachineEvent($"step_{progress}");
        }
        
        public Task SetProgressAsync(int progress, CancellationToken token)
        {
            if (progress == _progressiveConfig.MaxProgressSize)
            {
                return _gravestonePanel.Value
                    .PostStateMachineEventAsync($"step_{progress}", token);
            }
            else
            {
                // The returned task is dropped, so the caller does not wait for intermediate
                // steps.
                _gravestonePanel.Value
                    .PostStateMachineEventAsync($"step_{progress}", token);
                return Task.CompletedTask;
            }
        }
        
        public bool IsInState(string stateId)
        {
            return _gravestonePanel.Value.IsInState(stateId);
        }
    }
}
