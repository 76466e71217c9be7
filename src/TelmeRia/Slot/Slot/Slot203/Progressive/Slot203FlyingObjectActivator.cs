/*
 * Customizes the shared fly-object activator for this slot's gift flights: no rotation, a per-reel
 * animation named "show" plus the reel index, and a duration that grows with flight distance,
 * scaled by the gift speed multiplier in the slot config.
 */
using System;
using System.Collections.ObjectModel;
using TelmeRia.Core;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.SlotCommon.Slot203;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Machines;

namespace TelmeRia.Slot.Slot.Slot203.Progressive
{
    internal class Slot203FlyingObjectActivator : Slot125FlyingObjectActivatorBase
    {
        private readonly Slot203Config _slotConfig;

        public Slot203FlyingObjectActivator(
            GameComponent scene, 
            Game game, 
            IResourceFactory resourceFactory, 
            ReadOnlyCollection<ReelEngine> reelEngines, 
            string flyObjectName, 
            string flyHolderName, 
            string flyTargetName, 
            Slot203Config slotConfig) 
            : base(scene, game, resourceFactory, reelEngines, flyObjectName, flyHolderName, flyTargetName)
        {
            _slotConfig = slotConfig;
        }

        protected override float GetRotation(ControlNode flyObject, int engineIndex, int reelIndex, int lineIndex)
        {
            return 0f;
        }

        protected override AbstractIntervalAction GetFlyAnimation(ControlNode flyObject, int engineIndex, int reelIndex, int lineIndex)
        {
            // Reel 2 plays "show2", so the fly object needs an animation for each reel index it
            // can start from.
            return flyObject.GetAnimation("show"+reelIndex);
        }

        protected override int GetFlyDuration(AbstractIntervalAction animation, ControlNode flyObject, int engineIndex, int reelIndex, int lineIndex)
        {
            // The holder's world position, mapped into the target's local space, plus GetPosition
            // gives the offset; e.g. (30, 40) has length 50, and a multiplier of 2 yields 100,
            // with any fraction dropped by the int cast.
            Vector2D offset = FlyTarget.TransformModel.InvertTransformVector(FlyHolder.TransformModel.WorldTransform.Position)
                + GetPosition(flyObject, engineIndex, reelIndex, lineIndex);
            return (int)(Math.Sqrt(offset.X * offset.X + offset.Y * offset.Y) * _slotConfig.FreeSpins.GiftFlyingSpeedMultiplier);

        }
    }
}
