/*
 * Wraps a flying scene node: it gives a fly action toward a target node, sets position and angle,
 * and posts named events.
 */
using System;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot237.Progress.Resources {
    public interface IFlyObjectControl {
        AbstractNode Node { get; }
        AbstractIntervalAction GetFlyAction(AbstractNode flyTarget);
        void SetPosition(Vector2D position);
        void SetAngle(Single angle);
        void PostEvent(String eventName);
    }
}
