/*
 * Sets up an animation that flies between reels on two reel engines, and places it by reel index.
 * ProcessEnvironment must run before StartAnimation or StopAnimation. It stores each engine's
 * symbol size and slot node position, and it creates _activator, which both of those methods use.
 * ReelToPosition turns a reel index into a scene point: the start reel is measured on engine 0 and
 * the end reel on engine 1.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MoveToMonosyneOrHelpers;
using TelmeRia.Slot.ReferenceAnticipators;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.Common.ReferenceObjects;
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
    class Slot122FliyngAnimationComponent : EnvironmentComponent
    {
        private const string FlyingAnimationContainerId = "exp_fly_holder";
        const String FlyingAnimationObjectId = "exp_fly";
        TickableObject _tickable;
        Monosyne.Components.GameComponent _slotScene;
        /// <summary>
        /// Both arrays are indexed by engine id and sized to EnginesCount. ReelToPosition reads
        /// them with engine id 0 or 1, so at least two engines are needed.
        /// </summary>
        private Vector2D[] _symbolsSizes;        
        private Vector2D[] _slotsPositios;
        private Slot122ReferenceObjectActivator _activator;

        public override void ProcessEnvironment()
        {
            this._tickable = MachineEnvironment.Tickable;
            this._slotScene = MachineEnvironment.SlotScene;
            // The environment must be a MultiEngineMachineEnvironment. For any other type this
            // cast gives null, and the next line throws.
            MultiEngineMachineEnvironment meachineEnv = MachineEnvironment as MultiEngineMachineEnvironment;
            _symbolsSizes = new Vector2D[meachineEnv.EnginesCount];
            _slotsPositios = new Vector2D[meachineEnv.EnginesCount];
            for (int i = 0; i < meachineEnv.EnginesCount; i++)
            {
                _symbolsSizes[i] = meachineEnv.MultiReelEngines.ReelEngines[i].ReelConfig.SymbolSize;
                // Each engine's slot node is found by the name "slot_" plus its index, for example
                // "slot_0" and "slot_1".
                _slotsPositios[i] = _slotScene.BfSearch<AbstractNode>($"slot_{i}").TransformModel.Position;
            }
            _activator = CreateFeatureActivator();
        }

        private Slot122ReferenceObjectActivator CreateFeatureActivator()
        {
            ReferenceAnimationNameConvention animetionConvention = new ReferenceAnimationNameConvention();
            // The animation is the first child of the "exp_fly" node, cast to RenderStatesNode. It
            // is switched to non-premultiplied alpha blending.
            RenderStatesNode animationNode = 
                this._slotScene.BfSearch<ControlNode>(FlyingAnimationObjectId).GetChildren()[0] as RenderStatesNode;
            animationNode.RenderStates.BlendState = animationNode.Game.RenderSupport.BlendStatesManager.NonPremultAlphaBlend;
            MovableReferenceRenderNode render =
                new MovableReferenceRenderNode(this.MachineEnvironment.Game);
            ControlNode holder = _slotScene.BfSearch<ControlNode>(FlyingAnimationContainerId);
            // The holder's position is read here and passed to the activator as its offset.
            Vector2D pos = holder.TransformModel.Position;
            holder.AddChild(render);            
            // The render node is attached both to the holder in the scene and to the tickable.
            this._tickable.AddChild(render);            
            return new Slot122ReferenceObjectActivator(animationNode, animetionConvention, render, pos);
        }

        public void StartAnimation(int startReel, int EndReel)
        {
            // The start point comes from engine 0 and the end point from engine 1. The value 400
            // is passed as the third argument.
            this._activator.Start(ReelToPosition(startReel,0), ReelToPosition(EndReel,1), 400);
        }

        public void StopAnimation(int startReel, int EndReel)
        {
            this._activator.Stop(ReelToPosition(startReel, 0), ReelToPosition(EndReel, 1));
        }

        private Vector2D ReelToPosition(int reel, int engineId)
        {
            Vector2D enginePosition = _slotsPositios[engineId];
            // Only X moves, by one symbol width per reel. Example: slot at (100, 50), symbol width
            // 200, reel 3 gives (700, 50).
            float symbolWeight = _symbolsSizes[engineId].X * reel;
            return new Vector2D(enginePosition.X + symbolWeight, enginePosition.Y);
        }


    }
}
