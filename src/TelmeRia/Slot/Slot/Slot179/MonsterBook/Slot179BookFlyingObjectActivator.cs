/*
 * Builds a flying-object animation that carries a formatted amount, either started directly or
 * handed back as an action for the caller to place in its own sequence. Each flight is placed at
 * the origin with no rotation, plays the object's "appear" animation, and then runs the base
 * class's flight. The amount is written into the object's "result_fly_txt" text node when the text
 * callback or the action's Beginning event runs.
 */
using System;
using System.Collections.ObjectModel;
using TelmeRia.Core;
using TelmeRia.Slot.Slot.Slot125;
using TelmeRia.Slot.SlotCommon.Slot179;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Events.Attributes;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using Slots.Common.Machines;
using JetBrains.Annotations;

namespace TelmeRia.Slot.Slot.Slot179.MonsterBook
{
    internal class Slot179BookFlyingObjectActivator : Slot125FlyingObjectActivatorBase
    {
        private const string FlyTextId = "result_fly_txt";

        public Slot179BookFlyingObjectActivator([NotNull] AbstractNode scene, [NotNull] Game game, [NotNull] IResourceFactory resourceFactory, 
            [NotNull] ReadOnlyCollection<ReelEngine> reelEngines, [NotNull] string flyObjectName, [NotNull] string flyHolderName, [NotNull] string flyTargetName) 
            : base(scene, game, resourceFactory, reelEngines, flyObjectName, flyHolderName, flyTargetName)
        {
        }

        /// <summary>
        /// Passes zero for all three indices because the position and rotation overrides below
        /// ignore them; the lambda writes the amount into whichever object is flown.
        /// </summary>
        public void Start(double amount, Action onFlyEnded)
        {
            StartFlying(0, 0, 0, x => SetFlyText(x, amount), onFlyEnded);
        }

        public AbstractIntervalAction GetFlyAnimation(double amount)
        {
            var flyObject = GetFlyObject();
            var action = GetFlyAction(flyObject, 0, 0, 0);
            // The text is set when the action begins, not when it is built, so the amount shows
            // for this run; Done passes the object back to ReturnFlyObject.
            action.Beginning += () => SetFlyText(flyObject, amount);
            action.Done += () => ReturnFlyObject(flyObject);
            return action;
        }

        private void SetFlyText(AbstractNode obj, double amount)
        {
            var text = obj.FindById<BitmapTextNode>(FlyTextId);
            text.TextRenderer.Text = amount.ToCommaSeparatedString();
        }

        protected override AbstractIntervalAction GetFlyAction(ControlNode flyObject, int engineIndex, int reelIndex, int lineIndex)
        {
            // The first step unhides the object and moves it to the origin before "appear" plays,
            // so the appear animation starts there and not at the object's previous position.
            return new SequenceInterval(
                new FuncIntervalAction(() =>
                {
                    flyObject.Hidden = false;
                    flyObject.TransformModel.Position = GetPosition(flyObject, engineIndex, reelIndex, lineIndex);
                }), 
                flyObject.GetAnimation("appear"),
                base.GetFlyAction(flyObject, engineIndex, reelIndex, lineIndex));
        }

        protected override Vector2D GetPosition(ControlNode component, int engineIndex, int reelIndex, int lineIndex)
        {
            return Vector2D.Zero;
        }

        protected override float GetRotation(ControlNode component, int engineIndex, int reelIndex, int lineIndex)
        {
            return 0;
        }
    }
}
