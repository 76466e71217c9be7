/*
 * Manages the gravestone panels keyed by panel id, together with their shared parent scene node.
 * Each per-panel controller is built when this object is constructed. The parent node is looked up
 * the first time Hide or Enable uses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.SlotCommon.Slot276;
using TelmeRia.Slot.Scene;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot276.Progressive.ViewControllers
{
    public class Slot276GravestonePanelsViewController
    {
        private readonly Dictionary<int, Slot276GravestonePanelViewController> _gravestonePanelById = new Dictionary<int, Slot276GravestonePanelViewController>();
        private readonly Lazy<AbstractNode> _gravestonePanels;

        /// <summary>
        /// Returns a new list on each call, so changing it has no effect on the registered panels.
        /// </summary>
        public IList<int> GravestonePanelsIds => _gravestonePanelById.Keys.ToList();

        public Slot276GravestonePanelsViewController(
            List<int> panelsId,
            ISlot276ProgressiveConfig progressiveConfig,
            ISlotSceneProvider sceneProvider)
        {
            foreach (var id in panelsId)
            {
                _gravestonePanelById[id] = new Slot276GravestonePanelViewController(id, progressiveConfig, sceneProvider);
            }

            // The scene is searched only on the first use of the parent node.
            _gravestonePanels = new Lazy<AbstractNode>(() =>
                sceneProvider.SlotScene.FindById<AbstractNode>("feature_panel"));
        }

        public void Hide()
        {
            // Hide posts "hidden", while Enable(false) posts "hide".
            _gravestonePanels.Value.PostStateMachineEvent("hidden");
        }

        public void Enable(bool isEnable)
        {
            _gravestonePanels.Value.PostStateMachineEvent(isEnable ? "default" : "hide");
        }

        /// <summary>
        /// For a panelId that was never registered, this method and both SetProgress overloads
        /// throw KeyNotFoundException.
        /// </summary>
        public bool IsInState(int panelId, string stateId = "step_3_static") =>
            _gravestonePanelById[panelId].IsInState(stateId); 

        public void SetProgress(int panelId, int progress)
        {
            _gravestonePanelById[panelId].SetProgress(progress);
        }

        public Task SetProgressAsync(int panelId, int progress, CancellationToken token)
        {
            return _gravestonePanelById[panelId].SetProgressAsync(progress, token);
        }
    }
}
