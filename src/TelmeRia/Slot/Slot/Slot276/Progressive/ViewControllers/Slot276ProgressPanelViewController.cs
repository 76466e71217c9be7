/*
 * Posts step events to the node "progression_{panelId}", found on first use. SetProgress(2) posts
 * "step_2_static", which jumps to a state, while SetProgressAsync(2) posts "step_2" and returns
 * that event's task so the caller can wait for it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Scene;
using Monosyne.Scene.V3;
using static Monosyne.Ext.NodeExtensions;
using static Monosyne.Ext.GameComponentExtensions;

namespace TelmeRia.Slot.Slot.Slot276.Progressive.ViewControllers
{
    public class Slot276ProgressPanelViewController
    {
        private readonly Lazy<AbstractNode> _progressPane;

        public Slot276ProgressPanelViewController(
            int panelId,
            ISlotSceneProvider sceneProvider)
        {
            _progressPane = new Lazy<AbstractNode>(
                () => sceneProvider.SlotScene.FindById<AbstractNode>($@"progression_{panelId}"));
        }

        public void SetProgress(int progress)
        {
            _progressPane.Value.PostStateMachineEvent($"step_{progress}_static");
        }

        public Task SetProgressAsync(int progress, CancellationToken token)
        {
            return _progressPane.Value.PostStateMachineEventAsync($"step_{progress}", token);
        }
    }
}
