/*
 * Drives the spin progress panel in the slot scene. It looks up the "spin_progress" node and wraps
 * it in a UI control on first use rather than at construction, so the scene only needs to exist
 * once progress or enabling is first set.
 */
using System;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot261.SpinProgress
{
    public class Slot261SpinProgressPanelController
    {
        private readonly Lazy<Slot261SpinProgressUiControl> _progress;

        public Slot261SpinProgressPanelController(ISlotSceneProvider sceneProvider)
        {
            _progress = new Lazy<Slot261SpinProgressUiControl>(() => new Slot261SpinProgressUiControl(sceneProvider.SlotScene.FindById<ControlNode>("spin_progress")));
        }

        public void UpdateProgress(int progress)
        {
            _progress.Value.Progress = progress;
        }

        public void SetEnabled(bool isEnabled)
        {
            _progress.Value.SetEnabled(isEnabled);
        }
    }
}
