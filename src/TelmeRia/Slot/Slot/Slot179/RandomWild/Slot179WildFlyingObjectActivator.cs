/*
 * Adapts the Slot125 flying-object base to build a single orb flight for the random wild.
 * GetFlyAnimation takes an object from the base and builds its flight with engine, reel and line
 * all 0. It hands the object back when the action finishes. The position and rotation overrides
 * return zero for any index.
 */
using System.Collections.ObjectModel;
using TelmeRia.Core;
using TelmeRia.Slot.Slot.Slot125;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot179.RandomWild
{
    class Slot179WildFlyingObjectActivator : Slot125FlyingObjectActivatorBase
    {
        public Slot179WildFlyingObjectActivator(GameComponent scene, Game game, IResourceFactory resourceFactory, ReadOnlyCollection<ReelEngine> reelEngines,
            string flyObjectName, string flyHolderName, string flyTargetName)
            : base(scene, game, resourceFactory, reelEngines, flyObjectName, flyHolderName, flyTargetName)
        {
        }

        protected override Vector2D GetPosition(ControlNode flyObject, int engineIndex, int reelIndex, int lineIndex)
        {
            return Vector2D.Zero;
        }

        protected override float GetRotation(ControlNode flyObject, int engineIndex, int reelIndex, int lineIndex)
        {
            return 0;
        }

        public Monosyne.Actions.Interval.AbstractIntervalAction GetFlyAnimation()
        {
            var flyObject = GetFlyObject();
            var anim = GetFlyAction(flyObject, 0, 0, 0);
            // The object is handed back only when Done fires on this action.
            anim.Done += () => ReturnFlyObject(flyObject);

            return anim;
        }
    }
}
