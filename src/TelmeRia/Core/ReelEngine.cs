/*
 * Drives a set of spinning reels on an entity engine. Initialize builds the internal config, the
 * entity factory, a chain of update systems and one entity per reel cell; after that, callers spin
 * and stop reels, nudge them and play symbol animations through the command system. Velocities and
 * durations given in per-second and millisecond terms are converted to per-frame units using the
 * frame length. Systems report back through handlers that keep per-reel bitmasks and counters,
 * then relay the public events through CommandSystem.Execute. Update and Dispose forward to the
 * entity engine, and Initialize must run before any other call.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Utils;
using ReelsEngine;
using ReelsEngine.EntityTools;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.Systems;
using TelmeRia.Core.Nudging;

namespace TelmeRia.Core
{
    public class ReelEngine : IReelEngine, IEntityCacheProvider, IDisposable
    {
        #region events

        public event Action<int> ReelStoped;
        public event Action SlotsStoped;
        public event Action<int> ReelAccelerated;
        public event Action SlotsAccelerated;
        public event Action<Entity> EntityAccelerated;
        public event Action<Entity> EntityStoped;
        public event Action<Entity> AnimationStarted;
        public event Action<Entity> AnimationStopped;
        public event Action<ReelEngine> ActiveChanged;
        /// <summary>
        /// Starts with an empty handler, so OnReelDirectionChange can call Invoke without a null
        /// check.
        /// </summary>
        public event Action<int> ReelDirectionChange = a => { };

        #endregion

        #region systems

        protected UpdateRenderSystem RenderSystem;
        protected CommandSystem CommandSystem;
        protected AfterBrakingSystem AfterBrakingSystem;
        protected AfterBreakingPortalSystem AfterBreakingPortalSystem;
        protected AnimationSystem AnimationSystem;
        protected BrakingSystem BrakingSystem;
        protected AcceleratingSystem AccelerationSystem;
        protected MovementSystem MovementSystemSystem;
        protected PortalSystem PortalSystem;
        protected SymbolPlacementSystem PlacementSystem;
        protected BrakingCalculationSystem BrakingCalculationSystem;
        protected NudgeReelSystem NudgingReelSystem;
        #endregion
        
        public InternalReelsConfig InternalConfig { get; protected set; }
        
        private bool _active;
        
        /// <summary>
        /// Holds one bit per reel index. Start sets a reel's bit in both masks, and the stop and
        /// acceleration handlers clear it; a zero stop mask means no started reel is still
        /// spinning.
        /// </summary>
        private int _reelStopMask;
        private int _reelAccelerateMask;
        /// <summary>
        /// Counts, per reel, the direction-change notifications from the braking system; Initialize
        /// allocates it with one slot per reel.
        /// </summary>
        private int[] _entityVelocityChangeMask;
        private EntityCacheMappingSystem _entityCacheMappingSystem;

        /// <summary>
        /// Is 1 when the constructor's fixFirstLineShift is set and 0 otherwise; it is passed to
        /// the entity factory when the enumerator is not a SymbolEnumerator.
        /// </summary>
        private readonly int _firstLineShift;
        public IReelsIconsObject IconRenderObject { get; }
        public IReelsIconsObject AnimationIconRenderObject { get; } 
        public IIconEnumerator IconEnumerator { get; }
        public IReelsConfig ReelConfig { get; }
        public IIconModel IconModel { get; }
        public IEntityCache EntityCache { get; }
        public Engine EntitiesEngine { get; }
        
        /// <summary>
        /// Gives milliseconds per frame, scaled by the game's time scale; at 60 FPS and scale 1
        /// this is 1000 / 60 ≈ 16.67.
        /// </summary>
        private float FrameLength => EntitiesEngine.Game.TimeScale * 1000f / InternalConfig.FPS;

        public bool Active
        {
            get { return _active; }
            set
            {
                // ActiveChanged fires only on a real change, so setting the same value twice
                // raises it once.
                if (_active != value)
                {
                    _active = value;
                    ActiveChanged?.Invoke(this);
                }
            }
        }

        public EntityComponentCollection EntityComponents { get; }
        public IEntityFactory EntityFactory { get; private set; }
        
        public ReelEngine(Game game, 
            IReelsIconsObject iconRenderObject, 
            IReelsIconsObject animIconRenderObject,
            IIconModel iconModel, 
            IReelsConfig config, 
            IIconEnumerator iconEnumerator,
            bool fixFirstLineShift = false)
        {
            IconModel = iconModel;
            ReelConfig = config;
            IconEnumerator = iconEnumerator;
            IconRenderObject = iconRenderObject;
            AnimationIconRenderObject = animIconRenderObject;
            EntitiesEngine = new Engine(game, 25);

            _firstLineShift = fixFirstLineShift ? 1 : 0;
            EntityCache = new DefaultEntityCache(config.ReelCount);
            EntityComponents = new EntityComponentCollection(EntitiesEngine);
        }

        /// <summary>
        /// Order matters: the factory and the velocity-change array need InternalConfig, and
        /// ConfigureEntities uses the mapping system that CreateSystems creates at its end through
        /// InitializeIconEnumerator, so entities come last. Returns this for chaining.
        /// </summary>
        public virtual ReelEngine Initialize()
        {
            CreateInternalConfig(ReelConfig);
            EntityFactory = CreateEntityFactory();
            _entityVelocityChangeMask = new int[InternalConfig.ReelCount];
            CreateSystems();
            CreateEntities();
            return this;
        }

        protected IEntityFactory CreateEntityFactory()
        {
            return new EntityFactory(EntitiesEngine, EntityComponents, InternalConfig, ReelConfig, IconEnumerator);
        }

        protected virtual void CreateInternalConfig(IReelsConfig config)
        {
            InternalConfig = new InternalReelsConfig(config);
        }

        public virtual void Start(int reelIndex, Vector2D velocity, float time)
        {
            // Both bits are set before the command is handed over, so the stop and acceleration
            // handlers have a bit to clear; starting reels 0 and 2 gives 0b101 = 5 in each mask.
            _reelStopMask |= 1 << reelIndex;
            _reelAccelerateMask |= 1 << reelIndex;
            // The duration is turned into frames: 500 ms at 16.67 ms per frame becomes 30.
            CommandSystem.Start(reelIndex, ToVectorInFrames(velocity), time / FrameLength);
        }

        public virtual void ChangeVelocity(int reelIndex, Vector2D velocity, float time)
        {
            CommandSystem.ChangeVelocity(reelIndex, ToVectorInFrames(velocity), time / FrameLength);
        }

        public virtual void Stop(int reelIndex, IEnumerable<int> winTapes)
        {
            // Win tapes are given to the enumerator first, so they are in place before the stop
            // command is issued.
            IconEnumerator.SetWinTapes(reelIndex, winTapes);
            CommandSystem.Stop(reelIndex);
        }
        
        public virtual void StartEntity(int reel, int line, Vector2D velocity, float time)
        {
            CommandSystem.StartEntity(reel, line, ToVectorInFrames(velocity), time);
        }

        public virtual void StopEntity(int reel, int line, int winIndex)
        {
            IconEnumerator.SetWinIndex(reel, line, winIndex);
            CommandSystem.StopEntity(reel, line);
        }

        public virtual void SetVisible(Entity entity, bool isVisible)
        {
            CommandSystem.SetVisible(entity, isVisible);
        }
        
        public virtual void StartAnimation(Entity entity, string animation = "", Action onAnimEnded = null)
        {
            // A null entity starts nothing and only breaks into the debugger when one is attached;
            // StopAnimation follows the same rule.
            if (entity != null)
            {
                CommandSystem.StartAnimation(entity, animation, onAnimEnded);
            }
            else if (System.Diagnostics.Debugger.IsAttached)
            {
                System.Diagnostics.Debugger.Break();
            }
        }

        public virtual async Task StartAnimationAsync(Entity entity, string animation, CancellationToken token)
        {
            // For a null entity the method breaks into an attached debugger and otherwise returns
            // a finished task without animating.
            if (entity == null)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    System.Diagnostics.Debugger.Break();
                }
                return;
            }

            // The task completes when the animation's end callback runs. Cancelling the token
            // marks it cancelled instead, so the await throws an OperationCanceledException; a
            // token that is already cancelled fires at Register. Disposing the registration after
            // the await detaches the callback.
            var taskSource = new TaskCompletionSource<Unit>();
            StartAnimation(entity, animation, () => taskSource.TrySetResult(Unit.Nothing));
            using (token.Register(() => taskSource.TrySetCanceled()))
            {
                await taskSource.Task;
            }
        }

        public virtual void StopAnimation(Entity entity, string animation = "")
        {
            if (entity != null)
            {
                CommandSystem.StopAnimation(entity, animation);
            }
            else if (System.Diagnostics.Debugger.IsAttached)
            {
                System.Diagnostics.Debugger.Break();
            }
        }

        public virtual void StopAllAnimations()
        {
            CommandSystem.StopAllAnimations();
        }

        public virtual Entity GetStopedEntity(int reelIndex, int lineIndex)
        {
            // Answers only when no started reel is still spinning (stop mask 0) and the indices
            // are below the configured counts; otherwise it returns null, which GetStopedIconIndex
            // turns into -1.
            if (_reelStopMask == 0 && reelIndex < InternalConfig.ReelCount && lineIndex < InternalConfig.LineCount)
            {
                return EntityCache[reelIndex, lineIndex];
            }

            return null;
        }

        public Entity GetForceStopedEntity(int reelIndex, int lineIndex)
        {
            // Reads the after-braking system's cache directly, with no stop-mask or range check.
            return AfterBrakingSystem.EntityCache[reelIndex, lineIndex];
        }

        public int GetStopedIconIndex(int reelIndex, int lineIndex)
        {
            var entity = GetStopedEntity(reelIndex, lineIndex);
            return entity?.Get(EntityComponents.DrawableIndex) ?? -1;
        }

        public void NudgeReel(int reel, uint offset, IList<int> winTape, Vector2D velocity)
        {
            // Velocity is converted inside the action, so FrameLength is read when CommandSystem
            // runs it, not when NudgeReel is called.
            Action execute = () => { NudgingReelSystem.NugdeReel(reel, offset, winTape, ToVectorInFrames(velocity)); };

            CommandSystem.Execute(execute);
        }
        
        protected virtual void OnReelStoped(int reel)
        {
            // Clears this reel's bit. Example: mask 5 (reels 0 and 2) becomes 4 after reel 0 stops
            // and 0 after reel 2 stops, and only that second call schedules SlotsStoped.
            _reelStopMask &= ~(1 << reel);

            CommandSystem.Execute(() => ReelStoped?.Invoke(reel));
            
            // SlotsStoped is scheduled only if it has subscribers at this moment; the ?. inside
            // the action checks again when the action runs.
            if (_reelStopMask == 0 && SlotsStoped != null)
            {
                CommandSystem.Execute(() => SlotsStoped?.Invoke());
            }
        }

        protected void OnReelDirectionChange(int reel)
        {
            // Relays ReelDirectionChange once for every LineCount notifications on a reel, then
            // restarts the count; with 3 lines, the third call fires and resets the count to 0.
            if (++_entityVelocityChangeMask[reel] == InternalConfig.LineCount)
            {
                _entityVelocityChangeMask[reel] = 0;
                CommandSystem.Execute(() => ReelDirectionChange.Invoke(reel));
            }
        }

        protected virtual void OnReelAccelerated(int reel)
        {
            // Uses the same bookkeeping as OnReelStoped, but on the acceleration mask, and ends in
            // SlotsAccelerated once every started reel has accelerated.
            _reelAccelerateMask &= ~(1 << reel);

            CommandSystem.Execute(() => ReelAccelerated?.Invoke(reel));
            
            if (_reelAccelerateMask == 0 && SlotsAccelerated != null)
            {
                CommandSystem.Execute(() => SlotsAccelerated?.Invoke());
            }
        }
            
        protected virtual void OnEntityAccelerated(Entity entity)
        {
            CommandSystem.Execute(() => EntityAccelerated?.Invoke(entity));
        }
        
        protected virtual void OnEntityStoped(Entity entity)
        {
            CommandSystem.Execute(() => EntityStoped?.Invoke(entity));
        }
        
        protected virtual void OnAnimationStarted(Entity entity)
        {
            CommandSystem.Execute(() => AnimationStarted?.Invoke(entity));
        }
            
        protected virtual void OnAnimationStopped(Entity entity)
        {
            CommandSystem.Execute(() => AnimationStopped?.Invoke(entity));
        }

        protected virtual void CreateEntities()
        {
            // A SymbolEnumerator gets entities built cell by cell, then mapped and ordered by
            // enumeration index. Any other enumerator gets the factory's full set, filed in
            // EntityCache by each entity's own reel and line components.
            if (IconEnumerator is SymbolEnumerator)
            {
                InitializeEntities();
                ConfigureEntities();
            }
            else
            {
                var entities = EntityFactory.CreateAndInitialize(_firstLineShift);

                foreach (var entity in entities)
                {
                    var reelIndex = entity.Get(EntityComponents.ReelIndex);
                    var lineIndex = entity.Get(EntityComponents.LineIndex);
                    EntityCache[reelIndex, lineIndex] = entity;
                }
            }

            // An extra entity with an empty ProcessAnimation set is registered with the engine but
            // is not stored in EntityCache.
            var defaultEntity = new Entity(EntitiesEngine);
            defaultEntity.Add(EntityComponents.ProcessAnimation, new SetArray<AbstractIntervalAction>());
            defaultEntity.Register();
        }

        protected virtual void InitializeEntities()
        {                            
            for (var i = 0; i < InternalConfig.ReelCount; i++)
            {
                for (var j = InternalConfig.LineCount - 1; j >= 0; j--)
                {
                    var magicNumber = ReelConfig.LineCount - j - 1;                                        

                    var entity = EntityFactory.CreateAndInitialize(i, magicNumber, magicNumber, 0, (uint)j);
                    EntityCache[i, magicNumber] = entity;
                }                
            }
        }

        protected virtual void ConfigureEntities()
        { 
            for (int i = 0; i < ReelConfig.ReelCount; i++)
            {
                // The first pass reports to the enumerator the enumeration index held by every
                // cell, before any reordering.
                for (int j = 0; j < ReelConfig.LineCount; j++)
                {
                    var enumerationIndex = EntityCache[i, j].Get(EntityComponents.EnumerationIndex);
                    IconEnumerator.SetMappedWinIndex(i, j, enumerationIndex);
                }
            }
            
            // Clears the mapping system's references before drawable indices are assigned; this
            // field is set only in InitializeIconEnumerator, when the enumerator implements
            // IEntityCacheSystemAware.
            _entityCacheMappingSystem.ClearReferences();
            
            var comparer = new EntityEnumerationComparer(EntityComponents.EnumerationIndex.ComponentIndex);
            for (var i = 0; i < InternalConfig.ReelCount; i++)
            {
                var reel = EntityCache[i];

                // Each reel's entities are sorted by enumeration index, so GetNext is asked for
                // drawable indices in that order.
                Array.Sort(reel, comparer);

                foreach (var entity in reel)
                {
                    var enumerationIndex = entity.Get(EntityComponents.EnumerationIndex);
                    entity.Set(EntityComponents.DrawableIndex, IconEnumerator.GetNext(i, enumerationIndex));
                }
            }
        }
        
        /// <summary>
        /// These virtual factories let a subclass supply its own render, braking or nudge system;
        /// CreateSystems calls them instead of constructing those three directly.
        /// </summary>
        protected virtual UpdateRenderSystem CreateRenderSystem()
        {
            return new UpdateRenderSystem(EntitiesEngine, 
                                          IconModel,
                                          IconRenderObject, 
                                          AnimationIconRenderObject, 
                                          EntityComponents);
        }

        protected virtual BrakingSystem CreateBrakingSystem()
        {
            return new BrakingSystem(EntitiesEngine, EntityComponents);
        }

        protected virtual NudgeReelSystem CreateNudgeSystem()
        {
            return new NudgeReelSystem(
                EntitiesEngine,
                IconEnumerator,
                InternalConfig,
                EntityComponents);
        }
        
        protected virtual void CreateSystems()
        {            
            AnimationSystem = new AnimationSystem(EntitiesEngine, IconModel, EntityComponents);
            BrakingSystem = CreateBrakingSystem();
            AccelerationSystem = new AcceleratingSystem(EntitiesEngine, 
                                                        InternalConfig,
                                                        EntityComponents);
            MovementSystemSystem = new MovementSystem(EntitiesEngine, 
                                                      InternalConfig,
                                                      EntityComponents);
            PortalSystem = new PortalSystem(EntitiesEngine, InternalConfig, EntityComponents);
            PlacementSystem = new SymbolPlacementSystem(EntitiesEngine,
                                                        IconEnumerator,
                                                        InternalConfig,
                                                        EntityComponents);
            NudgingReelSystem = CreateNudgeSystem();
            AfterBreakingPortalSystem = new AfterBreakingPortalSystem(EntitiesEngine, InternalConfig, EntityComponents);
            RenderSystem = CreateRenderSystem();
            
            // The command system receives the animation, braking, acceleration and render systems,
            // so those must be built before it.
            CommandSystem = new CommandSystem(EntitiesEngine,
                                              AnimationSystem, 
                                              BrakingSystem, 
                                              AccelerationSystem,
                                              RenderSystem);

            BrakingCalculationSystem = new BrakingCalculationSystem(EntitiesEngine,
                                                                    InternalConfig,
                                                                    IconEnumerator,
                                                                    EntityComponents);

            AfterBrakingSystem = new AfterBrakingSystem(EntitiesEngine,
                                                        InternalConfig,
                                                        IconEnumerator,
                                                        EntityCache,
                                                        EntityComponents);
            
            // These handlers update the masks and counters before relaying the public events.
            AfterBrakingSystem.ReelStoped += OnReelStoped;
            AfterBrakingSystem.EntityStoped += OnEntityStoped;

            AccelerationSystem.ReelAccelerated += OnReelAccelerated;
            AccelerationSystem.EntityAccelerated += OnEntityAccelerated;

            BrakingSystem.DirectionChange += OnReelDirectionChange;

            AnimationSystem.OnAnimStarted += OnAnimationStarted;
            AnimationSystem.OnAnimStopped += OnAnimationStopped;
            
            // UpdateOrder ranks the systems from command (100) to animation (10000), separately
            // from the Register order below; the cache mapping system added later sits at 1000,
            // between placement and render.
            CommandSystem.UpdateOrder                   = 100;   
            AccelerationSystem.UpdateOrder              = 200; 
            AfterBreakingPortalSystem.UpdateOrder       = 250;
            BrakingCalculationSystem.UpdateOrder        = 300;
            NudgingReelSystem.UpdateOrder               = 350;
            BrakingSystem.UpdateOrder                   = 400;
            AfterBrakingSystem.UpdateOrder              = 500;
            MovementSystemSystem.UpdateOrder            = 600;
            PortalSystem.UpdateOrder                    = 700;
            PlacementSystem.UpdateOrder                 = 800;
            RenderSystem.UpdateOrder                    = 9000;         
            AnimationSystem.UpdateOrder                 = 10000;   

            AccelerationSystem.Register();
            BrakingCalculationSystem.Register();
            AfterBreakingPortalSystem.Register();
            BrakingSystem.Register();
            AfterBrakingSystem.Register();
            MovementSystemSystem.Register();
            PortalSystem.Register();
            PlacementSystem.Register();
            RenderSystem.Register();
            CommandSystem.Register(); 
            AnimationSystem.Register();
            NudgingReelSystem.Register();
            
            // Runs after the Register calls, so the placement system handed to the enumerator is
            // already registered.
            InitializeIconEnumerator();
        }

        protected virtual void InitializeIconEnumerator()
        {
            // Both interfaces are optional: an enumerator gets the placement system, or a
            // registered cache mapping system, only if it implements the matching interface.
            if (IconEnumerator is ISymbolPlacementSystemAware placementSystemAware)
            {
                placementSystemAware.SymbolPlacementSystem = PlacementSystem;
            }

            if (IconEnumerator is IEntityCacheSystemAware entityCacheSystemAware)
            {
                _entityCacheMappingSystem = new EntityCacheMappingSystem(EntitiesEngine, 
                                                                         EntityCache,
                                                                         EntityComponents);

                _entityCacheMappingSystem.UpdateOrder = 1000;
                _entityCacheMappingSystem.Register();    
                
                entityCacheSystemAware.EntityCacheMappingSystem = _entityCacheMappingSystem;
            }
        }

        /// <summary>
        /// Turns a per-second vector into a per-frame one: 600 per second at 16.67 ms per frame
        /// gives 600 / 1000 × 16.67 = 10 per frame on that axis.
        /// </summary>
        protected Vector2D ToVectorInFrames(Vector2D vector)
        {
            var frameFactor = FrameLength;
            return new Vector2D(vector.X / 1000f * frameFactor, vector.Y / 1000f * frameFactor);
        }

        public void Update(GameTime time)
        {
            EntitiesEngine?.Update(time);
        }

        public void Dispose()
        {
            EntitiesEngine?.Dispose();
        }
    }
}
