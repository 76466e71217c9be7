/*
 * Plays a referenced scene object's animation for any number of start positions at once.
 * Initialize stores the render and a wrapped model. Each Start adds the scene object to the render
 * and records its position, and Stop removes every record at a position together with its render
 * entry. The start state is posted when the first record for the model appears and the stop state
 * when the last record goes, so the animation runs while at least one position uses it.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Shared;
using TelmeRia.Slot.ReferenceAnticipators;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Utils;
using ReelsEngine.V2ToV3Migration;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Components.ReferenceAnimation
{
    internal class ReferenceObjectActivator : IReferenceObjectActivator
    {
        protected readonly AnimationNameConvention _animationConvention;
        protected IBaseReferenceRenderObject _render;
        public AbstractNode ReferenceModelObject { get; private set; }

        protected List<AnimationInfo> _animatedItems = new List<AnimationInfo>();

        public ReferenceObjectActivator(AnimationNameConvention animationConvention)
        {
            _animationConvention = animationConvention;
        }

        public virtual void Initialize(AbstractNode referencedObject, IBaseReferenceRenderObject render)
        {
            _render = render;
            ReferenceModelObject = referencedObject.Wrap();
        }

        public void Start(IReferenceSceneObject referenceSceneObject)
        {
            // Before Initialize the model is null and Start does nothing.
            if (ReferenceModelObject == null)
            {
                return;
            }

            Vector2D position = referenceSceneObject.StartPosition;

            _render.Add(referenceSceneObject);

            // Each record stores the model current at its Start, so the start event goes out only
            // when no record holds that model.
            if (_animatedItems.All(a => a.SceneObject != ReferenceModelObject))
            {
                ReferenceModelObject.GetChildren()[0].PostStateMachineEvent(_animationConvention.GetStartStateName());
            }

            _animatedItems.Add(new AnimationInfo(position, ReferenceModelObject));
        }

        public void Stop(Vector2D startPosition)
        {
            // Positions must match exactly in X and Y. The matches are copied to a list so records
            // can be removed while looping, and the render is told to remove the position once per
            // matching record.
            foreach (AnimationInfo animationInfo in _animatedItems.Where(a => a.StartPosition.X == startPosition.X && a.StartPosition.Y == startPosition.Y).ToList())
            {
                _animatedItems.Remove(animationInfo);
                _render.Remove(startPosition);

                if (_animatedItems.Count == 0)
                {
                    animationInfo.SceneObject.GetChildren()[0].PostStateMachineEvent(_animationConvention.GetStopStateName());
                }
            }
        }
    }
}
