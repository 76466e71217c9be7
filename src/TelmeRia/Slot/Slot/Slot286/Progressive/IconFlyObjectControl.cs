/*
 * Scene control for one flying sticky icon. The resource path takes a format argument, so each
 * icon id loads its own object. The control places itself through its transform and builds a move
 * toward a target node that lasts the constant time of 400.
 */
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Slot.Slot237.Progress.Resources;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot286.Progressive
{
	[DynamicSlotResource("slot/stickyicons/icon_{0}.object")]
	public class IconFlyObjectControl : UiControl, IFlyObjectControl
	{
		public AbstractNode Node => this;

		public IconFlyObjectControl(AbstractNode rootNode) : base(rootNode)
		{
		}

		public AbstractIntervalAction GetFlyAction(AbstractNode flyTarget)
		{
			const int time = 400;
			var action = _sceneObject.GetMoveAction(flyTarget, time);
			// The DelayAction runs alongside the move, so the combined action lasts the full 400
			// even if the move finishes sooner.
			return new ParallelInterval(
				action,
				new DelayAction(time));
		}

		public void SetPosition(Vector2D position)
		{
			TransformModel.Position = position;
		}

		public void SetAngle(float angle)
		{
			TransformModel.Angle = angle;
		}

		public void PostEvent(string eventName)
		{
		}
	}
}
