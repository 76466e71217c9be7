/*
 * Groups one progress-panel controller per id and shows or hides their shared parent node
 * "feature_progress". Calls are routed by id to the matching panel controller.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using static Monosyne.Ext.GameComponentExtensions;

namespace TelmeRia.Slot.Slot.Slot276.Progressive.ViewControllers
{
    public class Slot276ProgressPanelsViewController
    {
        private readonly Lazy<AbstractNode> _progressPanels;

        private readonly Dictionary<int, Slot276ProgressPanelViewController> _progressPanelById =
            new Dictionary<int, Slot276ProgressPanelViewController>();

        public Slot276ProgressPanelsViewController(
            List<int> panelsId,
            ISlotSceneProvider sceneProvider)
        {
            // Each id gets its own controller; a repeated id replaces the earlier controller.
            foreach (var panelId in panelsId)
            {
                _progressPanelById[panelId] = new Slot276ProgressPanelViewController(panelId, sceneProvider);
            }
            _progressPanels = new Lazy<AbstractNode>(
                () => sceneProvider.SlotScene.FindById<AbstractNode>("feature_progress"));
        }

        public void Enable(bool isEnable)
        {
            // true posts "default" and false posts "hide" to the parent node.
            _progressPanels.Value.PostStateMachineEvent(isEnable ? "default" : "hide");
        }

        public void SetProgress(int panelId, int progress)
        {
            // The dictionary indexer throws KeyNotFoundException for an id not passed to the
            // constructor.
            _progressPanelById[panelId].SetProgress(progress);
        }

        public Task SetProgressAsync(int panelId, int progress, CancellationToken token)
        {
            return _progressPanelById[panelId].SetProgressAsync(progress, token);
        }
    }
}
