/*
 * Plays one stacked-icon animation. It creates the icon through the factory, attaches it under the
 * scene node "stack_anim_pos", waits for playback, then removes and disposes it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Common.SuperStack;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot282.StackedIcons.Icon;
using Monosyne.Components;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot282.StackedIcons
{
    public class Slot282StackedIconProcessor
    {
        private readonly Slot282StackedIconFactory _iconFactory;
        private readonly Lazy<ControlNode> _stackedIconHolder;
        
        public Slot282StackedIconProcessor(Slot282StackedIconFactory iconFactory, ISlotSceneProvider sceneProvider)
        {
            _iconFactory = iconFactory;
            // The lookup is lazy, so the scene is searched only on the first show and the node
            // found is reused after that.
            _stackedIconHolder = new Lazy<ControlNode>(() => 
                sceneProvider.SlotScene.FindById<ControlNode>("stack_anim_pos"));
        }

        public async Task ShowStackedIconAsync(SuperStackDescription description, CancellationToken token)
        {
            var stackedIcon = await _iconFactory.CreateIconAsync(description, token);
            _stackedIconHolder.Value.AddChild(stackedIcon.Node);
            await stackedIcon.PlayAsync(token);
            // Runs only when PlayAsync completes normally; an exception from creation or playback
            // skips the removal.
            _stackedIconHolder.Value.RemoveChild(stackedIcon.Node, ComponentRemoveMode.Dispose);
        }
    }
}
