/*
 * Wraps the free-spins particle scene object as a UI control that is switched on and off by
 * posting events to its state machine.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot279.FreeSpinsLogic.RandomWild;

[NotUniquePerMoment(14)]
[SlotResource("slot/freeSpins/particle.object")]
public class Slot279FreeSpinsParticle : Slots.Common.Screen.UiControl
{
    private ControlNode _sceneNode;

    public Slot279FreeSpinsParticle(AbstractNode rootNode) : base(rootNode)
    {
    }
        
    protected override void InitializeComponents()
    {
        base.InitializeComponents();
        // The scene object must be a ControlNode or the cast throws. Show and Hide rely on this
        // field, so it must be set before they are called.
        _sceneNode = (ControlNode) _sceneObject;
    }
        
    public void Show()
    {
        _sceneNode.PostStateMachineEvent("show");
    }

    public void Hide()
    {
        _sceneNode.PostStateMachineEvent("default");
    }
}
