/*
 * Sets up the expanding-wild animations for reel engine 0. It looks up three scene nodes and
 * stores them under the keys -1 (full wild), 0 (top to bottom) and 1 (bottom to top). It hands
 * them to a ReferenceAnticipatorsActivator, which is wrapped in a CompositeReelAnimationActivator.
 * ProcessEnvironment must run first, because StartFeatureAnimation and StopFeatureAnimation call
 * the single activator it creates.
 */
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Shared.Slot.Common.ReferenceObjects;
using TelmeRia.Slot;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MoveToMonosyneOrHelpers;
using TelmeRia.Slot.ReferenceAnticipators;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TelmeRia.Slot.Slot.Slot122.ReferenceObjects
{
    /// <summary>
    /// Gives "anim" as the start state. The stop state name comes from the base convention.
    /// </summary>
    class FeatureAnimationNameConvention : AnimationNameConvention
    {
        public override string GetStartStateName()
        {
            return "anim";
        }
    }

    class Slot122ReferenceFeatureActivator : EnvironmentComponent
    {
        const String TopToBottomActivatorId = "top_to_bot";
        const String BottomToTopActivatorId = "bot_to_top";
        const string FullWildAnimationId = "wild_4x1";
        const string ActivatorsContainerId = "exp_wild_holder";
        TickableObject _tickable;
        Monosyne.Components.GameComponent _slotScene;
        private ReadOnlyCollection<ReelEngine> _reelEngines;
        /// <summary>
        /// Holds exactly one element, the composite built in CreateFeatureActivator.
        /// </summary>
        IList<IReelAnimationActivator> _activator;

        public void StartFeatureAnimation(int reelId, int animationId)
        {
            // Only element 0 exists, so every call goes to the composite.
            this._activator[0].Start(reelId, 1, animationId, 0);
        }

        public void StopFeatureAnimation(int reelId, int animationId)
        {
            this._activator[0].Stop(reelId, 1, animationId, 0);
        }

        public override void ProcessEnvironment()
        {
            this._tickable = MachineEnvironment.Tickable;
            this._slotScene = MachineEnvironment.SlotScene;
            // The environment must be a MultiEngineMachineEnvironment, or this cast gives null and
            // the next line throws.
            MultiEngineMachineEnvironment meachineEnv = MachineEnvironment as MultiEngineMachineEnvironment;
            this._reelEngines = meachineEnv.MultiReelEngines.ReelEngines;
            this._activator = CreateFeatureActivator();
        }

        protected IList<IReelAnimationActivator> CreateFeatureActivator()
        {
            FeatureAnimationNameConvention animetionConvention = new FeatureAnimationNameConvention();
            // The three keys are distinct, so the Dictionary.Add calls below do not throw for
            // duplicate keys.
            Dictionary<int, Monosyne.Components.GameComponent> scene = new Dictionary<int, Monosyne.Components.GameComponent>();
            AbstractNode topToBot = this._slotScene.BfSearch<AbstractNode>(TopToBottomActivatorId);
            AbstractNode botToTop = this._slotScene.BfSearch<AbstractNode>(BottomToTopActivatorId);
            AbstractNode fullWild = this._slotScene.BfSearch<AbstractNode>(FullWildAnimationId);            
            scene.Add(-1, fullWild);
            scene.Add(0, topToBot);
            scene.Add(1, botToTop);
            AbstractNode holder = _slotScene.BfSearch<AbstractNode>(ActivatorsContainerId);
            ReferenceAnticipatorsRenderNode render =
                new ReferenceAnticipatorsRenderNode(
                this.MachineEnvironment.Game);
            // The render node is attached both to the scene holder "exp_wild_holder" and to the
            // tickable.
            holder.AddChild(render);            
            this._tickable.AddChild(render);            
            ReferenceAnticipatorsActivator activator = new ReferenceAnticipatorsActivator(scene,
                animetionConvention, render, new Vector2D(0, 0));
            // Only the first reel engine is bound, even when the environment has more than one.
            activator.Engine = this._reelEngines[0];
            List<IReelAnimationActivator> activators = new List<IReelAnimationActivator>();
            activators.Add(activator);


            // The composite wraps a one-item list, and the returned list also has one item.
            return new List<IReelAnimationActivator> {
                new CompositeReelAnimationActivator(activators)
            };
        }
    }
}
