/*
 * Builds a wild animation activator from one wild object per slot column. Load must run before
 * ProcessEnvironment, because it captures the scene and resource factory that CreateWildActivator
 * uses. ProcessEnvironment stores the activator on the environment, links it to the reel engine,
 * and queues its deinitialization on the game thread.
 */
using System;
using TelmeRia.Core.AnimationActivators;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using TelmeRia.Slot.SlotCommon;
using Slots.Common;
using Slots.Common.Machines;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.EnvironmentComponents
{
    [Obsolete("Please don't use this class. Use CommonWild Activator component")]
    public class SimpleWildActivatorComponent : EnvironmentComponent
    {
        protected GameComponent _scene;
        protected IResourceFactory _resourceFactory;
        protected int _slotColumns;
        protected IResourceNameConvention _resourceConvention;

        public SimpleWildActivatorComponent(int slotColumns, IResourceNameConvention resourceConvention = null)
        {
            _slotColumns = slotColumns;
            // Falls back to the default naming convention when none is supplied.
            _resourceConvention = resourceConvention ?? new DefaultResourceNameConvention();
        }

        public override void Load(LoadContext context)
        {
            _scene = context.Scene;
            _resourceFactory = context.ResourceFactory;
        }

        public override void Unload(LoadContext context)
        {
            // Only the scene is cleared. The resource factory reference is kept.
            _scene = null;
        }

        public override void ProcessEnvironment()
        {
            MachineEnvironment.WildActivator = CreateWildActivator(_scene, _resourceFactory, MachineEnvironment);
            MachineEnvironment.WildActivator.Engine = MachineEnvironment.ReelEngine;
            // Deinitialize is queued to run asynchronously on the game thread rather than called
            // here.
            MachineEnvironment.Dispatcher.ToGameThreadAsync(MachineEnvironment.WildActivator.Deinitialize);
        }

        /// <summary>
        /// Each column gets a wild object loaded from the same resource, placed under the
        /// animated-icon holder. Its x offset is the column index times the symbol width from the
        /// icon render object's position. With a width of 200, column 2 sits 400 to the right.
        /// </summary>
        protected virtual IReelAnimationActivator CreateWildActivator(GameComponent scene, IResourceFactory resourceFactory, Core.BaseGame.GameEnvironment gameEnvironment)
        {
            var wildObjects = new GameComponent[_slotColumns];
            var iconHolder = scene.BfSearch<GameComponent>(this._resourceConvention.AnimIconHolderName);
            for (int i = 0; i < _slotColumns; i++)
            {
                wildObjects[i] = Shared.Utils.Load(resourceFactory, "slot/wild.object");
                wildObjects[i].GetTransformModel().Position =
                 gameEnvironment.IconRenderObject.GameComponent.GetTransformModel().Position +
                 new Vector2D((float)gameEnvironment.ReelConfig.SymbolSize.X * i, 0);

                iconHolder.AddChild(wildObjects[i]);
            }
           
            return new WildActivator(wildObjects);
        }
    }
}
