/*
 * On every update, removes the component named at construction from each entity that also carries
 * the WildAnim marker component. The entity filter is built once in the constructor from the two
 * component indexes.
 */
using Monosyne;
using Monosyne.Entities;

namespace TelmeRia.Shared.Slot.ReelEngineInfra.Systems
{
    public class StickyWildSystem : AbstractSystem
    {
        public const string StickyWildMarker = "WildAnim";
        private readonly Monosyne.Utils.IArrayHolder<Entity> _wilds;
        private readonly string _componentName;

        public StickyWildSystem(Engine engine, string componentName) : base(engine)
        {
            _componentName = componentName;
            var componentIndex = engine.GetComponentIndex(componentName);
            var filter = engine.GetFilterByIndex(componentIndex, engine.GetComponentIndex(StickyWildMarker));
            _wilds = engine.GetEntities(filter);
        }

        public override void Update(GameTime time)
        {
            // Entities that have the named component but no marker are left alone.
            foreach (var wild in _wilds.Array)
                wild.RemoveComponent(_componentName);
        }
    }
}
