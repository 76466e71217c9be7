/*
 * Shows and hides the progress holder by posting "enable" or "disable" to the state machine of a
 * scene node found by the configured holder id. The lookup waits until the first Show or Hide
 * call, so the slot scene does not have to exist when the controller is built.
 */
using System;
using TelmeRia.Shared.Slot.SlotCommon.Slot277.Progress;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot277.Progress.Controllers
{
    public class Slot277ProgressAppearingController
    {
        private readonly Lazy<AbstractNode> _progressHolderNode;

        public Slot277ProgressAppearingController(ISlotSceneProvider slotSceneProvider, ISlot277ProgressConfig progressConfig)
        {
            _progressHolderNode = new Lazy<AbstractNode>(() => slotSceneProvider.SlotScene.FindById<AbstractNode>(progressConfig.ProgressHolderName));
        }

        public void Show() => _progressHolderNode.Value.PostStateMachineEvent("enable");
        public void Hide() => _progressHolderNode.Value.PostStateMachineEvent("disable");
    }
}
