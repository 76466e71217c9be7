/*
 * Wraps engine component indexes in typed handles, so systems can read and write entity components
 * without repeating casts or name lookups. EntityComponent holds the resolved Index. The generic
 * subclass fixes the value type and passes each call on to the Entity API.
 * EntityComponentCollection builds one handle per component by asking the engine for each index in
 * its constructor, then hands them out through read-only fields. Systems such as UpdateIconSystem
 * receive the collection and pass its handles to the extension methods and filters.
 */
using Monosyne;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using ReelsEngine.Components;
using ReelsEngine.Nudging;
using System;
using Monosyne.Actions.Interval;
using Monosyne.Utils;

namespace ReelsEngine.EntityTools
{
    /// <summary>
    /// Pairs an engine component index with its component name.
    /// </summary>
    public class EntityComponent
    {
        /// <summary>
        /// Set once in the constructor and never reassigned; the generic wrapper uses both this
        /// index and its ComponentName in its calls.
        /// </summary>
        public readonly Index ComponentIndex;

        public EntityComponent(Index componentIndex)
        {
            ComponentIndex = componentIndex;
        }
    }

    /// <summary>
    /// Typed wrapper over an engine component. Add and Remove work by component name, while Set and
    /// Get work by index. T must match the type stored under that component.
    /// </summary>
    public class EntityComponent<T> : EntityComponent
    {

        /// <summary>
        /// Adds no state of its own; T only fixes the value type that Add, Set and Get take or
        /// return, and nothing here checks it against the engine.
        /// </summary>
        public EntityComponent(Index componentIndex) : base(componentIndex)
        {
        }

        public void Add(Entity entity, T value)
        {
            // This goes through the name rather than the index, so it relies on ComponentName
            // still naming the component the index was resolved for.
            entity.AddComponent(ComponentIndex.ComponentName, value);
        }

        public void Set(Entity entity, T value)
        {
            entity.Set(ComponentIndex, value);
        }

        public T Get(Entity entity)
        {
            return entity.Get<T>(ComponentIndex);
        }

        public void Remove(Entity entity)
        {
            entity.RemoveComponent(ComponentIndex.ComponentName);
        }

        public override string ToString()
        {
            // Returns the component name, so a handle prints as that name wherever it is formatted
            // as a string.
            return ComponentIndex.ComponentName;
        }
    }

    /// <summary>
    /// Resolves every component index from the engine once. The collection should be built after
    /// all the names in ComponentNames are registered, and shared by all systems so they address
    /// the same components.
    /// </summary>
    public class EntityComponentCollection
    {
        /// <summary>
        /// Each field is a read-only handle whose name usually matches the ComponentNames entry it
        /// is looked up by, but CalculationReady is looked up through CalculationReadyFlag.
        /// </summary>
        public readonly EntityComponent<VelocityInterpolation> AccelerationInterpolate;
        public readonly EntityComponent<Boolean> AfterBraking;
        public readonly EntityComponent<BrakingCalculationInfo> BrakingCalculationInfo;
        public readonly EntityComponent<VelocityInterpolation> BrakingInterpolate;
        public readonly EntityComponent<EntityCachePosition> Cached;
        public readonly EntityComponent<Boolean> CalculationReady;
        public readonly EntityComponent<int> DrawableIndex;
        /// <summary>
        /// Holds a single interval action, whereas ProcessAnimation below holds a SetArray of them.
        /// </summary>
        public readonly EntityComponent<AbstractIntervalAction> DrawAnimation;
        /// <summary>
        /// EnumerationIndex and FinalEnumerationIndex are uint, which matches the UInt32 read done
        /// by EntityEnumerationComparer.
        /// </summary>
        public readonly EntityComponent<uint> EnumerationIndex;
        public readonly EntityComponent<uint> FinalEnumerationIndex;
        public readonly EntityComponent<Vector2D> FinalPosition;
        public readonly EntityComponent<int> LineIndex;
        public readonly EntityComponent<Vector2D> MaxVelocity;
        public readonly EntityComponent<NudgeCalculationInfo> NudgeCalculationInfo;
        public readonly EntityComponent<Vector2D> Position;
        public readonly EntityComponent<int> PositionInReel;
        public readonly EntityComponent<SetArray<AbstractIntervalAction>> ProcessAnimation;
        public readonly EntityComponent<int> ReelIndex;
        /// <summary>
        /// Despite the Flag name, this value is stored as an int, so reads and writes through this
        /// handle use int, not Boolean.
        /// </summary>
        public readonly EntityComponent<int> RelocatedFlag;
        public readonly EntityComponent<Vector2D> Velocity;
        public readonly EntityComponent<Boolean> Visible;

        /// <summary>
        /// Performs all 21 index lookups up front, and each handle keeps the index returned at this
        /// moment; later Get and Set calls reuse that stored index.
        /// </summary>
        public EntityComponentCollection(Engine engine)
        {
            AccelerationInterpolate =
                new EntityComponent<VelocityInterpolation>(engine.GetComponentIndex(ComponentNames.AccelerationInterpolate));
                AfterBraking = new EntityComponent<Boolean>(engine.GetComponentIndex(ComponentNames.AfterBraking));
                BrakingCalculationInfo = new EntityComponent<ReelsEngine.Components.BrakingCalculationInfo>(engine.GetComponentIndex(ComponentNames.BrakingCalculationInfo));
                BrakingInterpolate =
                new EntityComponent<VelocityInterpolation>(engine.GetComponentIndex(ComponentNames.BrakingInterpolate));
                Cached = new EntityComponent<EntityCachePosition>(engine.GetComponentIndex(ComponentNames.Cached));
                CalculationReady = new EntityComponent<Boolean>(engine.GetComponentIndex(ComponentNames.CalculationReadyFlag));
                DrawableIndex = new EntityComponent<int>(engine.GetComponentIndex(ComponentNames.DrawableIndex));
                DrawAnimation =
                new EntityComponent<AbstractIntervalAction>(engine.GetComponentIndex(ComponentNames.DrawAnimation));
                EnumerationIndex = new EntityComponent<uint>(engine.GetComponentIndex(ComponentNames.EnumerationIndex));
                FinalEnumerationIndex = new EntityComponent<uint>(engine.GetComponentIndex(ComponentNames.FinalEnumerationIndex));
                FinalPosition = new EntityComponent<Vector2D>(engine.GetComponentIndex(ComponentNames.FinalPosition));
                LineIndex = new EntityComponent<int>(engine.GetComponentIndex(ComponentNames.LineIndex));
                MaxVelocity = new EntityComponent<Vector2D>(engine.GetComponentIndex(ComponentNames.MaxVelocity));
                NudgeCalculationInfo = new EntityComponent<NudgeCalculationInfo>(engine.GetComponentIndex(ComponentNames.NudgeCalculationInfo));
                Position = new EntityComponent<Vector2D>(engine.GetComponentIndex(ComponentNames.Position));
                PositionInReel = new EntityComponent<int>(engine.GetComponentIndex(ComponentNames.PositionInReel));
                ProcessAnimation =
                new EntityComponent<SetArray<AbstractIntervalAction>>(engine.GetComponentIndex(ComponentNames.ProcessAnimation));
                ReelIndex = new EntityComponent<int>(engine.GetComponentIndex(ComponentNames.ReelIndex));
                RelocatedFlag = new EntityComponent<int>(engine.GetComponentIndex(ComponentNames.RelocatedFlag));
                Velocity = new EntityComponent<Vector2D>(engine.GetComponentIndex(ComponentNames.Velocity));
                Visible = new EntityComponent<Boolean>(engine.GetComponentIndex(ComponentNames.Visible));
        }
    }
}
