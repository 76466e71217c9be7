/*
 * Sets up the burst wild animation in the scene and forwards start and stop requests to an
 * activator. ProcessEnvironment finds the icon holder, and CreateFeatureActivator loads the wild
 * object. It puts a render node and that object under the holder, registers the render node with
 * the tickable, and builds the activator. StartAnimation and StopAnimation pass positions through
 * unchanged; they need ProcessEnvironment to have run first, because it sets _activator.
 */
using System.Linq;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.MoveToMonosyneOrHelpers;
using TelmeRia.Slot.SlotCommon;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.MultiEngine;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot178.Animation.Reference
{
    /// <summary>
    /// Shows the burst wild inside the icon holder of the last slot params.
    /// </summary>
    internal class Slot178StaticReferenceAnimationComponent : EnvironmentComponent
    {
        private const string WildObjectName = "slot/burstWild.object";
        private TickableObject _tickable;
        private GameComponent _wildHolder;
        private Slot178StaticReferenceActivator _activator;

        public override void ProcessEnvironment()
        {
            // The last params set is used; IconsHolderName is a format string filled with 0 below.
            var iconsHolderName =
                ((MultiEngineMachineEnvironment) this.MachineEnvironment).MultiSlotParams.Params
                .Last<IGraphicsSlotParams>().ResourceConvention.IconsHolderName;

            _wildHolder = this.MachineEnvironment.SlotScene.BfSearch<GameComponent>(string.Format(iconsHolderName, 0));
            _tickable = MachineEnvironment.Tickable;
            // Must stay last, because CreateFeatureActivator reads _wildHolder and _tickable
            // assigned just above.
            _activator = CreateFeatureActivator();
        }

        private Slot178StaticReferenceActivator CreateFeatureActivator()
        {
            var animationConvention = new Slot178StaticReferenceAnimationNameConvention();
            var floatObject = Utils.Load(this.MachineEnvironment.ResourceFactory, WildObjectName);

            var render = new ReferenceAnticipatorsRenderNode(this.MachineEnvironment.Game);
            var wildHolder = _wildHolder;
            // Taken before children are added and passed to the activator as the offset for local
            // coordinates.
            var offset = wildHolder.GetTransformModel().Position;
            
            wildHolder.AddChild(render);
            wildHolder.AddChild(floatObject);

            // Also added to the tickable, besides being a child of the holder.
            _tickable.AddChild(render);

            return new Slot178StaticReferenceActivator(floatObject, animationConvention, render, offset);
        }

        /// <summary>
        /// Unlike the flying component, no coordinate conversion happens here; the activator
        /// receives the holder offset instead.
        /// </summary>
        public void StartAnimation(Vector2D position)
        {
            this._activator.Start(position);
        }

        public void StopAnimation(Vector2D position)
        {
            this._activator.Stop(position);
        }
    }
}
