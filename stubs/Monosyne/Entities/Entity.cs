// Stand-in for the engine's Monosyne.Entities.Entity: a bag of named components; systems see it once it is
// registered with its engine and while it carries the components their filter asks for.
using System.Collections.Generic;

namespace Monosyne.Entities
{
    public class Entity
    {
        private readonly Dictionary<int, object> _components = new Dictionary<int, object>();

        public Entity(Engine engine)
        {
            Engine = engine;
        }

        public Engine Engine { get; }

        public bool IsRegistered { get; private set; }

        public bool Has(Index index) => _components.ContainsKey(index.Value);

        public T Get<T>(Index index) => _components.TryGetValue(index.Value, out var value) ? (T) value : default;

        public void Set<T>(Index index, T value)
        {
            var added = !_components.ContainsKey(index.Value);
            _components[index.Value] = value;
            if (added) Engine.Refresh(this);
        }

        public void AddComponent<T>(string componentName, T value) => Set(Engine.GetComponentIndex(componentName), value);

        public void RemoveComponent(string componentName) => Remove(Engine.GetComponentIndex(componentName));

        public void Remove(Index index)
        {
            if (_components.Remove(index.Value)) Engine.Refresh(this);
        }

        /// <summary>Hands the entity to its engine: from now on the systems whose filter it matches see it.</summary>
        public void Register()
        {
            if (IsRegistered) return;
            IsRegistered = true;
            Engine.Add(this);
        }

        public void Unregister()
        {
            if (!IsRegistered) return;
            IsRegistered = false;
            Engine.Remove(this);
        }
    }
}
