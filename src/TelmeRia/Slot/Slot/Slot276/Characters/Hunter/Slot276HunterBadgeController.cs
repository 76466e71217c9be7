/*
 * Drives the free-spin counter badge in the slot scene by posting named state-machine events to
 * one panel node and writing a number into a text node inside it. Both nodes are looked up lazily
 * on first use, so the scene must be loaded before any method is called. Set always posts
 * "recycle" before it changes the text.
 */
using System;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Hunter
{
    public class Slot276HunterBadgeController
    {
        private readonly Lazy<ControlNode> _freeSpinCounterPanel;
        private readonly Lazy<AbstractTextRendererNode> _freeSpinCounterText;

        public Slot276HunterBadgeController(ISlotSceneProvider sceneProvider)
        {
            _freeSpinCounterPanel = new Lazy<ControlNode>(() => sceneProvider.SlotScene.FindById<ControlNode>("freespin_panel"));
            // The text node is searched only inside the panel, and this lookup forces the panel
            // lookup if it has not run yet.
            _freeSpinCounterText = new Lazy<AbstractTextRendererNode>(() => _freeSpinCounterPanel.Value.FindById<AbstractTextRendererNode>("fs_count"));
        }

        public void Show()
        {
            _freeSpinCounterPanel.Value.PostStateMachineEvent("show");
        }

        public void Default()
        {
            _freeSpinCounterPanel.Value.PostStateMachineEvent("default");
        }

        public void Hide()
        {
            _freeSpinCounterPanel.Value.PostStateMachineEvent("hide");
        }

        public void Recycle()
        {
            _freeSpinCounterPanel.Value.PostStateMachineEvent("recycle");
        }

        public void Spend()
        {
            _freeSpinCounterPanel.Value.PostStateMachineEvent("spend");
        }


        public void Set(int count)
        {
            // Example: Set(5) posts "recycle" to the panel and then writes "5" into the counter
            // text.
            Recycle();
            _freeSpinCounterText.Value.TextRenderer.Text = count.ToString();
        }
    }
}
