/*
 * Extension methods that let code call Get, Set, Add and Remove on an entity with a handle. Each
 * passes the call on to the matching EntityComponent<T> method, so T is inferred from the handle.
 * An engine filter overload takes handles instead of raw indexes.
 */
using System;
using System.Collections.Generic;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;

namespace ReelsEngine.EntityTools
{
    public static class EntityExtensions
    {
        public static void Add<T>(this Entity entity, EntityComponent<T> component, T value)
        {
            component.Add(entity, value);
        }

        public static void Set<T>(this Entity entity, EntityComponent<T> component, T value)
        {
            component.Set(entity, value);
        }
        public static T Get<T>(this Entity entity, EntityComponent<T> component)
        {
            return component.Get(entity);
        }

        public static void Remove<T>(this Entity entity, EntityComponent<T> component)
        {
            component.Remove(entity);
        }

        /// <summary>
        /// Takes an untyped handle, so T cannot be inferred and the caller must name it explicitly.
        /// </summary>
        public static T Get<T>(this Entity entity, EntityComponent component)
        {
            return entity.Get<T>(component.ComponentIndex);
        }

        /// <summary>
        /// Turns typed components into the index array that the engine filter expects. The order is
        /// kept, and an empty argument list gives an empty index array.
        /// </summary>
        public static Filter GetFilterByIndex(this Engine engine, params EntityComponent[] components)
        {
            // Sized to the argument count, so each handle's index lands at the same position.
            var indexes = new Index[components.Length];
            for (int i = 0; i < components.Length; i++)
            {
                indexes[i] = components[i].ComponentIndex;
            }
            return engine.GetFilterByIndex(indexes);
        }
    }
}
