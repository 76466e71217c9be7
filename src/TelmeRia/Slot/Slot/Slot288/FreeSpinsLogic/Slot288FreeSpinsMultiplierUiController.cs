/*
 * Controls the free spins multiplier widget in the slot scene: its state-machine states and its
 * number text. The container and its two children are resolved lazily, and the children are
 * searched inside the container, so touching either child also resolves the container. Default, On
 * and SetText act immediately. AppearAsync, HideAsync and SetTextAsync return tasks for their
 * animations.
 */
using System;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot288.FreeSpinsLogic
{
    public class Slot288FreeSpinsMultiplierUiController
    {
        private readonly Lazy<ControlNode> _freeSpinsMultiplier;
        private readonly Lazy<AbstractTextRendererNode> _freeSpinsMultiplierText;
        private readonly Lazy<ControlNode> _freeSpinsMultiplierAnimHolder;

        public Slot288FreeSpinsMultiplierUiController(ISlotSceneProvider sceneProvider)
        {
            _freeSpinsMultiplier = new Lazy<ControlNode>(() => sceneProvider.SlotScene.FindById<ControlNode>("fs_multi"));
            // The text and highlight lookups are scoped to "fs_multi", so ids repeated elsewhere
            // in the scene are not picked up.
            _freeSpinsMultiplierText = new Lazy<AbstractTextRendererNode>(() => _freeSpinsMultiplier.Value.FindById<AbstractTextRendererNode>("fs_multi_txt"));
            _freeSpinsMultiplierAnimHolder = new Lazy<ControlNode>(() => _freeSpinsMultiplier.Value.FindById<ControlNode>("fs_multi_highlight"));
        }
        
        public void Default()
        {
            _freeSpinsMultiplier.Value.PostStateMachineEvent("default");
        }
        
        public Task AppearAsync(CancellationToken token)
        {
            // The text is blanked before the appear animation, so a value left from an earlier
            // round does not show while the widget appears.
            SetText("");
            return _freeSpinsMultiplier.Value.PostStateMachineEventAsync("appear", token);
        }

        public void On()
        {
            _freeSpinsMultiplier.Value.PostStateMachineEvent("on");
        }

        public Task HideAsync(CancellationToken token)
        {
            return _freeSpinsMultiplier.Value.PostStateMachineEventAsync("hide", token);
        }

        public Task SetTextAsync(string text, CancellationToken token)
        {
            // The text changes at once, and the returned task follows only the highlight animation
            // that plays over it.
            SetText(text);
            return _freeSpinsMultiplierAnimHolder.Value.PostStateMachineEventAsync("anim", token);
        }

        public void SetText(string text)
        {
            _freeSpinsMultiplierText.Value.TextRenderer.Text = text;
        }
    }
}
