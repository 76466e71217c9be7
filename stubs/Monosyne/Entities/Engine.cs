// Stand-in for the engine's Monosyne.Entities.Engine: the entity-component engine. It names components,
// keeps the registered entities and systems, and updates the systems once a frame in their UpdateOrder.
using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne.Utils;

namespace Monosyne.Entities
{
    public class Engine : IDisposable
    {
        private readonly Dictionary<string, Index> _indexes = new Dictionary<string, Index>();
        private readonly List<Entity> _entities;
        private readonly List<AbstractSystem> _systems = new List<AbstractSystem>();
        private readonly List<KeyValuePair<Filter, SetArray<Entity>>> _views = new List<KeyValuePair<Filter, SetArray<Entity>>>();

        public Engine(Game game, int capacity)
        {
            Game = game;
            _entities = new List<Entity>(capacity);
        }

        public Game Game { get; }

        /// <summary>The index of the named component, made the first time the name is asked for.</summary>
        public Index GetComponentIndex(string componentName)
        {
            if (!_indexes.TryGetValue(componentName, out var index))
            {
                index = new Index(componentName, _indexes.Count);
                _indexes.Add(componentName, index);
            }
            return index;
        }

        public Filter GetFilterByIndex(params Index[] indexes) => new Filter(indexes);

        public Filter GetFilterByName(params string[] componentNames) => new Filter(componentNames.Select(GetComponentIndex).ToArray());

        /// <summary>The registered entities that match the filter, kept up to date as entities come, go and change.</summary>
        public IArrayHolder<Entity> GetEntities(Filter filter)
        {
            var view = new SetArray<Entity>();
            foreach (var entity in _entities.Where(filter.Matches)) view.Add(entity);
            _views.Add(new KeyValuePair<Filter, SetArray<Entity>>(filter, view));
            return view;
        }

        /// <summary>Every registered entity, kept up to date as entities come and go.</summary>
        public IArrayHolder<Entity> GetAllEntities() => GetEntities(new Filter(new Index[0]));

        /// <summary>Unregisters every entity that carries the named component.</summary>
        public void RemoveEntitiesByFilter(string componentName)
        {
            var index = GetComponentIndex(componentName);
            foreach (var entity in _entities.Where(e => e.Has(index)).ToList()) entity.Unregister();
        }

        internal void Add(Entity entity)
        {
            _entities.Add(entity);
            Refresh(entity);
        }

        internal void Remove(Entity entity)
        {
            _entities.Remove(entity);
            foreach (var view in _views) view.Value.Remove(entity);
        }

        /// <summary>Puts a registered entity whose components changed into, or out of, each filtered view.</summary>
        internal void Refresh(Entity entity)
        {
            if (!entity.IsRegistered) return;
            foreach (var view in _views)
            {
                if (view.Key.Matches(entity)) view.Value.Add(entity);
                else view.Value.Remove(entity);
            }
        }

        internal void Add(AbstractSystem system)
        {
            if (!_systems.Contains(system)) _systems.Add(system);
        }

        internal void Remove(AbstractSystem system) => _systems.Remove(system);

        public void Update(GameTime time)
        {
            foreach (var system in _systems.OrderBy(s => s.UpdateOrder).ToList()) system.Update(time);
        }

        public void Dispose()
        {
            _systems.Clear();
            _entities.Clear();
            _views.Clear();
        }
    }
}
