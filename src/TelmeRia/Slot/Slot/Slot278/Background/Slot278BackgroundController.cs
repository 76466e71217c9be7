/*
 * Drives the top background's state machine, posting one of three fixed events for regular play,
 * free spins or respins.
 */
using System;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot278.Background
{
    public class Slot278BackgroundController
    {
        // ReSharper disable once InconsistentNaming
        private const string BackgroundId = "bg_top";
        
        /// <summary>
        /// Resolved lazily on first use, so the scene only has to contain the node when a Show
        /// method is first called, not at construction.
        /// </summary>
        private readonly Lazy<ControlNode> _background;
        
        public Slot278BackgroundController(ISlotSceneProvider scene)
        {
            _background = new Lazy<ControlNode>(() => scene.SlotScene.FindById<ControlNode>(BackgroundId));
        }

        public void ShowRegularBackground()
        {
            _background.Value.PostStateMachineEvent("bg_0");
        }
        
        public void ShowFreeSpinBackground()
        {
            _background.Value.PostStateMachineEvent("bg_1");
        }

        public void ShowRespinBackground()
        {
            _background.Value.PostStateMachineEvent("bg_2");
        }
    }
}
