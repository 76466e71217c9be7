/*
 * Scene control for the scatter anticipation overlay, loaded from the slot resource path. It
 * starts and ends the anticipation by posting "show" and "default" to the scene object's state
 * machine.
 */
using System.Runtime.CompilerServices;
using TelmeRia.Shared.Slot.Anticipation;
using Monosyne.Components;
using Monosyne.Core;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot256.Anticipation;

[NotUniquePerMoment(5)]
[SlotResource("slot/anticipators/scatter/scene.object")]
public class Slot256ScatterAnticipator : UiControl, IReelAnticipator
{
	private ControlNode _sceneNode;

	public Slot256ScatterAnticipator(AbstractNode rootNode)
		: base(rootNode)
	{
	}

	protected override void InitializeComponents()
	{
		base.InitializeComponents();
		// The loaded scene object is expected to be a ControlNode. Otherwise this cast throws
		// during initialization.
		_sceneNode = (ControlNode)_sceneObject;
	}

	public void StartAnticipation()
	{
		_sceneNode.PostStateMachineEvent("show");
	}

	public void EndAnticipation()
	{
		_sceneNode.PostStateMachineEvent("default");
	}
}
