/*
 * Builds the reel entity grid and the per-frame systems of a reel engine. The constructor makes an
 * entity cache sized by reel count and passes the placement system to the icon enumerator when it
 * accepts one. CreateEntities fills that cache and the braking system's cache with one entity per
 * reel cell, then adds one entity that holds the animation queue. CreateSystems adds a mapping
 * system over the same cache and swaps the animation and command systems for new instances.
 */
using System;
using TelmeRia.Core;
using TelmeRia.Slot.Slot.Slot47.Anims;
using TelmeRia.Slot.Slot.Slot96.Anims;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Ext;
using Monosyne.Ext.State;
using Monosyne.Scene.V3;
using Monosyne.Serialization;
using Monosyne.Utils;
using ReelsEngine;
using ReelsEngine.Components;
using ReelsEngine.Events;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.Systems;

namespace TelmeRia.Slot.Slot.Slot67
{
	/// <summary>
	/// Reel engine that keeps its own entity cache and replaces the animation and command systems
	/// with its own versions.
	/// </summary>
	class Slot67ReelsEngine : TelmeRia.Core.ReelEngine
	{
		private int _directionChangeMask;
		protected IEntityCache entityCache;
		protected EntityCacheMappingSystem entityCacheMappingSystem;

		public Slot67ReelsEngine(Monosyne.Game game, IReelsIconsObject iconRenderObject,
			IReelsIconsObject animIconRenderObject, IIconModel iconModel, IReelsConfig config,
			IIconEnumerator iconEnumerator, bool fixFirstLineShift)
			: base(game, iconRenderObject, animIconRenderObject, iconModel, config, iconEnumerator, fixFirstLineShift)
		{
			this.entityCache = new DefaultEntityCache(config.ReelCount);

			ISymbolPlacementSystemAware symbolPlacementAwareEnumerator = this.IconEnumerator as ISymbolPlacementSystemAware;
			if (symbolPlacementAwareEnumerator != null)
			{
				symbolPlacementAwareEnumerator.SymbolPlacementSystem = this.PlacementSystem;
			}

			IEntityCacheSystemAware entityCacheAwareEnumerator = this.IconEnumerator as IEntityCacheSystemAware;
			if (entityCacheAwareEnumerator != null)
			{
				// entityCacheMappingSystem is still null here, because it is created in
				// CreateSystems.
				entityCacheAwareEnumerator.EntityCacheMappingSystem = this.entityCacheMappingSystem;
			}
		}

		#region [ Create datamodel Entity methods ]
		protected override void CreateEntities()
		{
			for (int i = 0; i < this.InternalConfig.ReelCount; ++i)
			{
				// число нижних неотображаемых линий на транцие
				int cutCount = this.InternalConfig.LineCount - (int)(Math.Abs(this.InternalConfig.Offset.Y) / this.InternalConfig.SymbolSize.Y + 1);
				for (int j = this.InternalConfig.LineCount - 1; j >= 0; j--)
				{
					Entity entity = new Entity(this.EntitiesEngine);
					// X is rounded up. For example, reel 2 with width 150.4 and Offset.X 10 gives
					// 310.8, stored as 311.
					entity.AddComponent<Vector2D>(ComponentNames.Position, new Vector2D((float)Math.Ceiling((double)(i * this.InternalConfig.SymbolSize.X + this.InternalConfig.Offset.X)),
												cutCount * this.InternalConfig.SymbolSize.Y));
					uint enumerationIndex = (uint)(this.InternalConfig.LineCount - j - 1);
					// Visible lines take their initial icons, and the lines above them take the
					// next icons from the enumerator.
					int drawIndex = enumerationIndex < this.ReelConfig.LineCount ?
										this.IconEnumerator.GetInitial(i, enumerationIndex) : this.IconEnumerator.GetNext(i, enumerationIndex);
					entity.AddComponent<int>(ComponentNames.DrawableIndex, drawIndex);
					entity.AddComponent<int>(ComponentNames.ReelIndex, i);
					entity.AddComponent<int>(ComponentNames.LineIndex, j);
					entity.AddComponent<uint>(ComponentNames.EnumerationIndex, enumerationIndex);
					entity.AddComponent<bool>(ComponentNames.Visible, true);
					entity.Register();

					// The same entity goes into both the braking system's cache and this engine's
					// cache.
					this.AfterBrakingSystem.EntityCache[i, j] = entity;

					// If the cache is not set yet, it is created here, sized by ReelConfig rather
					// than InternalConfig.
					if (this.entityCache == null)
						this.entityCache = new DefaultEntityCache(this.ReelConfig.ReelCount);

					this.entityCache[i, j] = entity;

					--cutCount;
				}
			}
			
			// This entity has no reel, line or position components, only an empty set of interval
			// actions under ProcessAnimation.
			Entity entityQueue = new Entity(this.EntitiesEngine);
			entityQueue.AddComponent<SetArray<AbstractIntervalAction>>(
				ComponentNames.ProcessAnimation, new SetArray<AbstractIntervalAction>());
			entityQueue.Register();
		}
		#endregion

		#region [ Create system methods ]
		protected override void CreateSystems()
		{
			base.CreateSystems();

			// The mapping system reads the cache that CreateEntities fills.
			this.entityCacheMappingSystem = new EntityCacheMappingSystem(this.EntitiesEngine, this.entityCache, this.EntityComponents);
			this.entityCacheMappingSystem.UpdateOrder = 1000;
			this.entityCacheMappingSystem.Register();

			// The replacement systems keep the update order of the ones they replace, so the frame
			// order stays the same.
			int animationSystemUpdateOrder = this.AnimationSystem.UpdateOrder;
			// The old animation system is unregistered before its replacement is built. The new
			// one's start and stop events go to this engine's handlers.
			this.AnimationSystem.Unregister();
			Slot67AnimationSystem animationSystem = new Slot67AnimationSystem(this.EntitiesEngine, this.IconModel,
				this.EntityComponents);
			animationSystem.UpdateOrder = animationSystemUpdateOrder;
			animationSystem.OnAnimationStarted += this.OnAnimationStarted;
			animationSystem.OnAnimationStopped += this.OnAnimationStopped;
			this.AnimationSystem = animationSystem;

			int commandSystemUpdateOrder = this.CommandSystem.UpdateOrder;
			// The new command system takes the replacement AnimationSystem, so it has to be built
			// after the assignment above.
			this.CommandSystem.Unregister();
			this.CommandSystem = new CommandSystem(this.EntitiesEngine, this.AnimationSystem,
				this.BrakingSystem, this.AccelerationSystem, this.RenderSystem);
			this.CommandSystem.UpdateOrder = commandSystemUpdateOrder;
			this.CommandSystem.Register();

			// The animation system is registered last, after the command system that depends on
			// it.
			this.AnimationSystem.Register();
		}
		#endregion
	}
}
