/*
 * Sets up the flying-bat animation and exposes start and stop calls for it. The scene node is the
 * first child of "flying_bat", switched to non-premultiplied alpha blending. That node and a
 * scale-and-Bezier render node go to a Slot122ReferenceBatActivator. The render node sits under
 * "flying_bat_holder" and is also registered with the tickable. The node's own position becomes
 * the activator's offset. ProcessEnvironment must run before StartAnimation or StopAnimation.
 */
using TelmeRia.Slot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MoveToMonosyneOrHelpers;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Slot.SlotCommon.Slot122;
using TelmeRia.Slot.SlotCommon.Slot122.ReferenceObjects;
using TelmeRia.Shared;
using Monosyne;
using Monosyne.Components;
using Monosyne.Content;
using Monosyne.Ext;
using Monosyne.Scene.Core;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using System;

namespace TelmeRia.Slot.Slot.Slot122.ReferenceObjects
{
    /// <summary>
    /// Supplies "bat_fly", which the bat activator posts when a new flight starts.
    /// </summary>
    class ReferenceBatAnimationNameConvention : AnimationNameConvention
    {
        public override string GetStartStateName()
        {
            return "bat_fly";
        }
    }

    class Slot122ReferenceFlyingBatComponent : EnvironmentComponent
    {
        TickableObject _tickable;
        Monosyne.Components.GameComponent _slotScene;
        String _flyingAnimationObjectId = "flying_bat";
        const string FlyingBatContainerId = "flying_bat_holder";
        private Slot122ReferenceBatActivator _activator;

        public override void ProcessEnvironment()
        {
            this._tickable = MachineEnvironment.Tickable;
            this._slotScene = MachineEnvironment.SlotScene;
            this._activator = CreateReferenceBatActivator();
        }

        private Slot122ReferenceBatActivator CreateReferenceBatActivator()
        {
            ReferenceBatAnimationNameConvention animetionConvention = new ReferenceBatAnimationNameConvention();
            RenderStatesNode animationNode =
                this._slotScene.BfSearch<ControlNode>(_flyingAnimationObjectId).GetChildren()[0] as RenderStatesNode;
            animationNode.RenderStates.BlendState = animationNode.Game.RenderSupport.BlendStatesManager.NonPremultAlphaBlend;
            // The position is read before the activator's constructor moves the node into a
            // ReferenceModelNode. The activator subtracts this offset from every position it
            // receives.
            Vector2D pos = animationNode.TransformModel.Position;
            AbstractNode holder = _slotScene.BfSearch<AbstractNode>(FlyingBatContainerId);
            Slot122ReferenceRenderObjectWithScaleAndBezierMoving render =
                new Slot122ReferenceRenderObjectWithScaleAndBezierMoving(
                this.MachineEnvironment.Game);
            holder.AddChild(render);            
            this._tickable.AddChild(render);            
            return new Slot122ReferenceBatActivator(animationNode,animetionConvention, render, pos);
        }

        public void StartAnimation(Vector2D startPos, Vector2D middlePos, Vector2D endPos, float scaleDuration)
        {            
            // The move duration is 1000, and the start and end scales are taken from
            // Slot122Helper.
            this._activator.Start(startPos, middlePos,endPos,1000, 
                Slot122Helper.StartBatScale, Slot122Helper.EndBatScale, scaleDuration);
        }
        /// <summary>
        ///  for stop flying animation 
        /// </summary>
        public void StopAnimation(Vector2D startPos, Vector2D middlePos, Vector2D endPos)
        {
            // The bat activator matches flights only on start and middle positions. Passing the
            // same start and middle as StartAnimation removes that flight.
            this._activator.Stop(startPos, middlePos, endPos);
        }

    }
}
