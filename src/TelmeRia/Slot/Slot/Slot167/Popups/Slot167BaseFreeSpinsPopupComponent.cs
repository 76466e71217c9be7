/*
 * Base for the free-spin popups. After base initialization it looks up the popup's control node in
 * the slot scene by the name the subclass supplies. By default it shows the popup by posting the
 * show state-machine event.
 */
using System.Threading.Tasks;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Slot.Components;

namespace TelmeRia.Slot.Slot.Slot167.Popups
{
	internal abstract class Slot167BaseFreeSpinsPopupComponent : SlotComponent
	{
		protected ControlNode PopupSceneObject;

		protected abstract string PopupSceneObjectName { get; }

		public override void Initialize()
		{
			base.Initialize();
			PopupSceneObject = MachineEnvironment.SlotScene.BfSearch<ControlNode>(PopupSceneObjectName);
		}

		protected virtual Task ShowPopupAsync()
		{
			return ((GameComponent)PopupSceneObject).PostStateMachineEventAsync("show");
		}
	}
}
