/*
 * Popup that shows a multiplier value and, when hidden, flies a marker node toward a given world
 * position while shrinking it to zero. Showed is raised when the scene's default animation reports
 * Done, and Hid is raised after the whole hide sequence finishes. InitializeComponents must have
 * looked up the text and fly nodes before SetMultiplierValue or Hide are called.
 */
using System;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Utils;
using Slots.Common.Utils.AnimatePropertyActions;

namespace TelmeRia.Slot.Slot.Slot146
{
    [SlotResource("slot/popups/multiplayer/scene.object")]
    class Slot146MultiplierPopup : PopupV3Layout<Unit>
    {
        public event Action Showed;
        public event Action Hid;
        
        private const string MultiplierTextId = "multiplier";
        private const string MultiplierFlyId = "mult_fly";
        /// <summary>
        /// Both nodes are found by BfSearch in InitializeComponents and hold no value before it
        /// runs.
        /// </summary>
        private BitmapTextNode _multiplierTextField;
        private AbstractNode _multiplierFlyObject;
        
        public Slot146MultiplierPopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _multiplierTextField = _sceneObject.BfSearch<BitmapTextNode>(MultiplierTextId);
            _multiplierFlyObject = _sceneObject.BfSearch<AbstractNode>(MultiplierFlyId);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The handler is attached once during initialization, so Showed is raised whenever
            // this animation reports Done.
            _sceneObject.GetAnimation("default").Done += () =>
            {
                Showed?.Invoke();
            };
        }

        public void SetMultiplierValue(string value)
        {
            _multiplierTextField.TextRenderer.Text = value;
        }

        public void Hide(ActionLauncher actionLauncher, Vector2D targetPosition)
        {
            // Converts the world target into the fly node's parent space, so the move ends at
            // targetPosition on screen.
            var newPosition = _multiplierFlyObject.Parent.CalculateWorldToLocal(targetPosition);
            // The scale and the move both reuse the hide animation's duration, so they run for the
            // same length as that animation.
            var duration = _sceneObject.GetAnimation("hide").DurationInMilliseconds;
            // Goes linearly from the scale at the moment Hide is called down to zero; the start
            // value is read now, not when the action begins.
            var scaleAction = new InterpolateIntervalAction<Vector2D>().WithParameters(duration, _multiplierFlyObject.TransformModel.Scale, Vector2D.Zero, Vector2D.LinearInterpolation);
            scaleAction.ValueChange += v =>
            {
                _multiplierFlyObject.TransformModel.Scale = v;
            };
            
            // The first step posts the state-machine hide event, the shrink and the move in
            // parallel. Hid is raised in a second step that runs after the first.
            actionLauncher.StartActionsAsync(new AbstractIntervalAction[]
            {
                new ParallelInterval(new FuncIntervalAction(() => _sceneObject.PostStateMachineEvent("hide"), true),
                    scaleAction,
                    new MoveToPositionAction(_multiplierFlyObject, newPosition, duration).WithInterpolateFunction(Vector2D.LinearInterpolation)),
                new FuncIntervalAction(() =>
                {
                    Hid?.Invoke();
                }, true)
            });
        }
    }
}
