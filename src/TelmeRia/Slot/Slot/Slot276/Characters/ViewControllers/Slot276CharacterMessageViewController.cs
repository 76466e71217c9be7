/*
 * Shows and hides the character message panel found under "feature_info" in the slot scene. The
 * show and hide events carry the current response's free-spin mode id as a suffix, while Default
 * posts a plain event. Both async methods post their event and return an already completed task,
 * so awaiting them does not wait for the panel animation.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot276.Characters.ViewControllers
{
    public class Slot276CharacterMessageViewController : ISlot276CharacterMessageViewController
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        private readonly Lazy<ControlNode> _characterMessagePanel;

        public Slot276CharacterMessageViewController(
            ISlotSceneProvider sceneProvider,
            IResponseProvider<SpinResponse> responseProvider)
        {
            _responseProvider = responseProvider;

            //scene
            _characterMessagePanel = new Lazy<ControlNode>(() =>
                sceneProvider.SlotScene.FindById<ControlNode>("feature_info"));
        }

        public Task ShowMessage(CancellationToken token)
        {
            // Example: a mode id of 4 posts "show_4", and HideMessage would then post "hide_4".
            _characterMessagePanel.Value.PostStateMachineEvent($"{"show"}_{_responseProvider.Current.freeSpinModeId}");
            return Task.CompletedTask;
        }

        public Task HideMessage(CancellationToken token)
        {
            _characterMessagePanel.Value.PostStateMachineEvent($"{"hide"}_{_responseProvider.Current.freeSpinModeId}");
            return Task.CompletedTask;
        }

        public void Default()
        {
            _characterMessagePanel.Value.PostStateMachineEvent("default");
        }
    }
}
