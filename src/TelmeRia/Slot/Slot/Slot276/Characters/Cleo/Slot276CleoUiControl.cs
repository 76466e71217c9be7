/*
 * Wraps the character's scene node and drives its state machine through named events. These cover
 * appearing, standing, walking and leaving on either side.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.Helpers;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot276.Characters.Cleo
{
	/// <summary>
	/// The {0} in the resource path is filled per character, giving each character its own scene
	/// object.
	/// </summary>
	[NotUniquePerMoment(1)]
	[DynamicSlotResource("slot/features/character_{0}.object")]
	public class Slot276CleoUiControl : UiControl
	{
		private ControlNode _node;

		public Slot276CleoUiControl(AbstractNode rootNode)
			: base(rootNode)
		{
		}

		protected override void InitializeComponents()
		{
			base.InitializeComponents();

			// The scene object must be a ControlNode, or this cast throws. Every method below uses
			// _node, so InitializeComponents must run before any of them.
			_node = (ControlNode)_sceneObject;
		}

		public Task AppearAsync(CancellationToken token)
		{
			// Posts "appear" and completes when the node's state machine finishes handling it, or
			// when the token cancels.
			return _node.PostStateMachineEventAsync("appear", token).WithCancellation(token);
		}

		public Task StayLeftAsync(CancellationToken token)
		{
			// The static pose is posted without awaiting its animation. The returned task is a
			// fixed game-timer wait of 10, so the pose holds for that long.
			_node.PostStateMachineEvent("static_left");
			return GameTimer.Wait(10, null, token);
		}

		public Task StayRightAsync(CancellationToken token)
		{
			_node.PostStateMachineEvent("static_right");
			return GameTimer.Wait(10, null, token);
		}

		public Task WalkLeftAsync(CancellationToken token)
		{
			// Walk and leave events are awaited through the state machine, unlike the static
			// poses, so callers continue only when the movement finishes.
			return _node.PostStateMachineEventAsync("walk_left", token).WithCancellation(token);
		}

		public Task WalkRightAsync(CancellationToken token)
		{
			return _node.PostStateMachineEventAsync("walk_right", token).WithCancellation(token);
		}

		public Task LeaveLeftAsync(CancellationToken token)
		{
			return _node.PostStateMachineEventAsync("leave_left", token).WithCancellation(token);
		}

		public Task LeaveRightAsync(CancellationToken token)
		{
			return _node.PostStateMachineEventAsync("leave_right", token).WithCancellation(token);
		}
	}
}
