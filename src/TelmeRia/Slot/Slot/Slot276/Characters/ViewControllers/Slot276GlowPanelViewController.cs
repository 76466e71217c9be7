/*
 * Controls the feature panel glow node, found lazily in the slot scene, by posting events whose
 * names embed a feature id.
 */
using System;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot276.Characters.ViewControllers
{
    public class Slot276GlowPanelViewController
    {
        private readonly Lazy<AbstractNode> _glowPanel;

        public Slot276GlowPanelViewController(ISlotSceneProvider sceneProvider)
        {
            _glowPanel = new Lazy<AbstractNode>(() => sceneProvider.SlotScene.FindById<AbstractNode>("feature_panel_glow"));
        }

        public void Default()
        {
            _glowPanel.Value.PostStateMachineEvent("default");
        }

        public void Show(int featureId)
        {
            // Example: Show(2) posts "glow_2_in" and Hide(2) posts "glow_2_out"; Default posts
            // "default" with no id.
            _glowPanel.Value.PostStateMachineEvent($"glow_{featureId}_in");
        }

        public void Hide(int featureId)
        {
            _glowPanel.Value.PostStateMachineEvent($"glow_{featureId}_out");
        }
    }
}
