/*
 * Same pattern as the sticky wild system, but keyed on the SubstituteAnim marker: each update
 * strips the named component from every entity that has both it and the marker.
 */
using System;
using Monosyne;
using Monosyne.Entities;

namespace TelmeRia.Shared.Slot.ReelEngineInfra.Systems
{
    public class SubstituteSystem : AbstractSystem
    {
        public static readonly string SubstituteMarker = "SubstituteAnim";
        private readonly Monosyne.Utils.IArrayHolder<Entity> _wilds;
        private readonly string _componentName;

        public SubstituteSystem(Engine engine, string componentName) : base(engine)
        {
            _componentName = componentName;
            var componentIndex = engine.GetComponentIndex(componentName);
            // The filter needs both components, so entities with only one of them are never
            // touched.
            var filter = engine.GetFilterByIndex(componentIndex, engine.GetComponentIndex(SubstituteMarker));
            _wilds = engine.GetEntities(filter);
        }

        public override void Update(GameTime time)
        {
            foreach (var wild in _wilds.Array)
                wild.RemoveComponent(_componentName);
        }
    }
}
